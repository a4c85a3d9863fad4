/*
 * Exposes the Button on the same GameObject, which RequireComponent guarantees, and forwards its
 * onClick as a standard Click event with itself as sender and EventArgs.Empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Button))]
public class ButtonEvent : MonoBehaviour {
	public Button Button {
        get;
        private set;
    }

    public event EventHandler Click;

    void Awake() {
        Button = GetComponent<Button>();
        Button.onClick.AddListener(OnButtonClick);
    }

    private void OnButtonClick() {
        if (Click != null) {
            Click(this, EventArgs.Empty);
        }
    }
}
