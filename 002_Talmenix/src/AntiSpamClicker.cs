/*
 * Turns pointer clicks on a UI object into throttled Click and clickEvent notifications. Any click
 * that arrives less than _interval seconds of real time after the last accepted one is dropped.
 * Awake wires the click source: a Button's onClick when one is attached, otherwise a new
 * EventTrigger entry for PointerClick or PointerDown chosen by clickMode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using UnityEngine.EventSystems;

public enum AntiSpamClickMode{
    MouseDown = 0,
    MouseClick
}

public class AntiSpamClicker : MonoBehaviour {
    [Tooltip("ClickMode不支持附加Button组件的GameObject")]
	public AntiSpamClickMode clickMode = AntiSpamClickMode.MouseClick;

    [SerializeField]
    private float _interval = 1f;

    private Button _button;

    public UnityEvent clickEvent;

    public event EventHandler Click;

    private float lastClickRealTime = 0f;

    void Awake(){
        _button = GetComponent<Button>();

        // 未附加Button组件，使用事件触发器
        if (_button == null) {
            EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
            EventTrigger.TriggerEvent e = new EventTrigger.TriggerEvent();
            e.AddListener(data => {
                OnClick();
            });
            EventTriggerType eventID = EventTriggerType.PointerClick;
            // clickMode is read only here, once in Awake, and only on the EventTrigger path; with
            // a Button attached it has no effect.
            if (clickMode == AntiSpamClickMode.MouseDown) {
                eventID = EventTriggerType.PointerDown;
            }
            trigger.triggers.Add(
                new EventTrigger.Entry {
                    eventID = eventID,
                    callback = e
                }
            );
        }
        // 附加了Button组件
        else {
            _button.onClick.AddListener(OnClick);
        }
	}

    /// <summary>
    /// 点击事件
    /// </summary>
    void OnClick() {
        // Real time ignores Time.timeScale, and lastClickRealTime starts at 0, so clicks in the
        // first _interval seconds are dropped too. Example with _interval 1: a click at 3.0 is
        // accepted, one at 3.6 is dropped without moving the timestamp, and one at 4.1 is
        // accepted.
        if (Time.realtimeSinceStartup - lastClickRealTime < _interval){
            return;
        }
        lastClickRealTime = Time.realtimeSinceStartup;

        if (Click != null) {
            Click(this, EventArgs.Empty);
        }
        clickEvent.Invoke();
    }
}
