/*
 * Detects left-mouse clicks on a scene object by polling Input each frame and asking
 * UniversalRaycaster.IsOnTop whether the object is hit. It then raises Click and clickEvent at
 * most once per _interval seconds of real time. In MouseDown mode a press fires at once. In
 * MouseClick mode a press records the cursor position, and a later release over the object fires
 * only if the cursor moved less than the drag threshold.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Talmenix.Uno;

public class AntiSpamClicker3D: MonoBehaviour {
	public AntiSpamClickMode clickMode = AntiSpamClickMode.MouseClick;

    [SerializeField]
    private float _interval = 1f;

    public event EventHandler Click;

    public UnityEvent clickEvent;

    private float lastClickRealTime = 0f;

    private Vector3 lastMousePoint;
    private bool isMouseDown;

    /// <summary>
    /// 点击事件
    /// </summary>
    void Update() {
        // During the cooldown the method returns before reading input, so a press in that window
        // is never recorded and cannot start a click.
        if (Time.realtimeSinceStartup - lastClickRealTime < _interval){
            return;
        }

        if(AntiSpamClickMode.MouseDown == clickMode) {
            if (Input.GetMouseButtonDown(0) && UniversalRaycaster.IsOnTop(gameObject, -5)) {
                lastClickRealTime = Time.realtimeSinceStartup;

                if (Click != null) {
                    Click(this, EventArgs.Empty);
                }
                clickEvent.Invoke();
            }
        } else if(AntiSpamClickMode.MouseClick == clickMode) {
            if (Input.GetMouseButtonDown(0) && UniversalRaycaster.IsOnTop(gameObject, -5)) {
                isMouseDown = true;
                lastMousePoint = Input.mousePosition;
            }
            else if (isMouseDown && Input.GetMouseButtonUp(0) && UniversalRaycaster.IsOnTop(gameObject, -5)) {
                // 计算鼠标移动距离
                Vector3 v = Input.mousePosition - lastMousePoint;
                // Falls back to 5 pixels when there is no EventSystem. Example: a press at
                // (100,100) and release at (103,104) are 5 apart, which is not below 5, so no
                // click fires.
                int dragThreshold = 5;
                if (EventSystem.current != null){
                    dragThreshold = EventSystem.current.pixelDragThreshold;
                }

                if (v.magnitude < dragThreshold) {
                    lastClickRealTime = Time.realtimeSinceStartup;

                    if (Click != null) {
                        Click(this, EventArgs.Empty);
                    }
                    clickEvent.Invoke();
                }
                isMouseDown = false;
            }
            else if (Input.GetMouseButtonUp(0)) {
                isMouseDown = false;
            }
        }
    }
}
