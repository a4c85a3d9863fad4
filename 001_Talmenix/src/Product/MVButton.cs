/*
 * Implements a press-and-release button by polling mouse button 0 each frame. It uses
 * UniversalRaycaster.IsOnTop to check whether this object is under the pointer. A release over the
 * object that was also pressed over it starts a delayed action: it opens a YouTube web view or
 * plays the video list, depending on platform, language and channel. OnButtonDown and OnButtonUp
 * let other code react to press-state changes. The whole GameObject is removed in Awake when the
 * switch disables the MV button.
 */
using Talmenix.Uno;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

namespace Talmenix.Product
{
    /// <summary>
    /// Youtube按钮=MVButton
    /// 在这里对mv按钮按下然后点击进行的事件进行处理
    /// 需要Collider
    /// </summary>
    public class MVButton : MonoBehaviour
    {
        public float activateDelay;

        private bool _buttonDown;
        private float _lastClickTime;

        public event UnityAction OnButtonDown;
        public event UnityAction OnButtonUp;

        public bool NoMvButton
        {
            get { return !LazyEasyAccess<PriveLixSwitches>.Ins.MVButtonEnabled(); }
        }

        /// <summary>
        /// iOS上非中文或国际渠道时跳转到youtube观看视频,其他情况则是播放视频.
        /// </summary>
        private bool IsYoutube
        {
            get
            {
                if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform())
                {
                    return LazyEasyAccess<BasicEntry>.Ins.GetLanguage() != "zh";
                }
                return BasicEntryInternalExt.IsChannelInternational(LazyEasyAccess<BasicEntry>.Ins);
            }
        }

        protected virtual void Awake()
        {
            if (NoMvButton)
            {
                Destroy(gameObject);
                return;
            }
        }

        /// <summary>
        /// The else-if order matters. In the frame where GetMouseButtonDown is true, GetMouseButton
        /// is also true, so checking the down event first stops that frame from being treated as a
        /// drag.
        /// </summary>
        protected virtual void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (UniversalRaycaster.IsOnTop(gameObject, -5))
                {
                    ButtonDownTrue();
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (_buttonDown)
                {
                    if (UniversalRaycaster.IsOnTop(gameObject, -5))
                    {
                        TriggerMVButton();
                    }

                    ButtonDownFalse();
                }
            }
            else if (Input.GetMouseButton(0))
            {
                // Dragging off the object while the button is held cancels the press, so a later
                // release over the object does not trigger.
                if (_buttonDown && !UniversalRaycaster.IsOnTop(gameObject, -5))
                {
                    ButtonDownFalse();
                }
            }
        }

        private void ButtonDownTrue()
        {
            _buttonDown = true;
            if (OnButtonDown != null) OnButtonDown();
        }

        private void ButtonDownFalse()
        {
            _buttonDown = false;
            if (OnButtonUp != null) OnButtonUp();
        }

        /// <summary>
        /// This is a debounce in unscaled real time. With activateDelay 0.5, triggers must be more
        /// than 1.3 s apart. Because _lastClickTime starts at 0, the first trigger also requires
        /// that much time since startup.
        /// </summary>
        private void TriggerMVButton()
        {
            if (Time.realtimeSinceStartup - _lastClickTime > activateDelay + 0.8f)
            {
                _lastClickTime = Time.realtimeSinceStartup;
                StartCoroutine(TriggerMVButtonCoroutine());
            }
        }

        private IEnumerator TriggerMVButtonCoroutine()
        {
            // WaitForSeconds uses scaled game time, unlike the realtime debounce above, so a zero
            // timeScale holds the action here.
            yield return new WaitForSeconds(activateDelay);

            Debug.Log("Youtube按钮被点击");

            if (IsYoutube)
            {
                LazyEasyAccess<NativeEntry>.Ins.OpenYouTubeWebView(null);
            }
            else
            {
                LazyEasyAccess<NativeEntry>.Ins.PlayVideoList(string.Empty);
            }
        }
    }
}
