/*
 * Keeps a RectTransform stretched over its canvas, but on screens wider than 2:1 narrows it to a
 * centered strip twice the canvas height wide. It checks in Start and every Update, in edit mode
 * too, and recomputes only when the parent canvas size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
[ScriptExecutionOrder(9998)]
public class UIScreenBoundary : MonoBehaviour {
    private Vector2 cachedSize;

    void Start() {
        CheckBoundary();
    }

    void Update() {
        CheckBoundary();
    }

    void CheckBoundary() {
        Canvas canvas = GetComponentInParent<Canvas>();
        if (canvas == null) {
            return;
        }
        RectTransform rt = this.GetRectTransform();
        RectTransform canvasRt = canvas.GetRectTransform();

        // cachedSize starts at zero, so the first call with a sized canvas always applies the
        // layout.
        if (cachedSize == canvasRt.sizeDelta) {
            return;
        }
        cachedSize = canvasRt.sizeDelta;

        float w = Screen.width;
        float h = Screen.height;

        // Example: a 2436x1125 screen gives a ratio of 2.17, so a canvas 1080 high yields a strip
        // 2160 wide, stretched top to bottom.
        if (w / h > 2f) {
            rt.anchorMin = new Vector2(0.5f, 0f);
            rt.anchorMax = new Vector2(0.5f, 1f);
            rt.sizeDelta = new Vector2(cachedSize.y * 2f, 0);
        }
        else {
            rt.anchorMin = new Vector2(0f, 0f);
            rt.anchorMax = new Vector2(1f, 1f);
            rt.sizeDelta = new Vector2(0, 0);
        }
    }
}
