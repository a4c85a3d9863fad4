/*
 * Handles the back button for international builds. On the scene with build index 1, a first press
 * shows a localized toast, and a second press within about two seconds quits the application. On
 * any other scene, it strips the scene name down to its last path segment and passes it to the
 * subclass's OnEscape.
 */
using UnityEngine.SceneManagement;

namespace Talmenix.Product
{
    /// <summary>
    /// [测试功能]
    /// 主要用于国际话处理返回功能.
    /// 因为是用过托管代码来压后台, 所以没有系统的小弱提示, 因此提出此代码.
    /// </summary>
    public abstract class BabyEscapeInternationalModuleBase : BabyEscapeModuleBase
    {
        public float m_EscTime;
        public bool m_IsClicked;

        /// <summary>
        /// While a first press is pending, this accumulates frame time. After more than 2 seconds
        /// it clears the flag, so the next press shows the toast again instead of quitting.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (m_IsClicked)
            {
                m_EscTime += UnityEngine.Time.deltaTime;

                // 判断起来了双击.
                if (m_EscTime > 2)
                {
                    m_EscTime = 0;
                    m_IsClicked = false;
                }
            }
        }

        public override void OnEscapeClick()
        {
            int sceneIndex = SceneManager.GetActiveScene().buildIndex;
            if (sceneIndex == 1)
            {
                if (m_IsClicked)
                {
                    m_IsClicked = false;

                    UnityEngine.Application.Quit();
                }
                else
                {
                    m_IsClicked = true;
                    BabyAndroid.ShowToast(EscapeTipManager.GetTip());
                }
            }
            else
            {
                // 唤起 module.
                string sceneName = SceneManager.GetActiveScene().name;
                // For example, "Scenes/Farm" becomes "Farm". A name without '/' is passed through
                // unchanged.
                int moduleNameIndex = sceneName.LastIndexOf('/');
                if (moduleNameIndex >= 0)
                {
                    sceneName = sceneName.Substring(moduleNameIndex + 1, sceneName.Length - moduleNameIndex - 1);
                }

                this.OnEscape(sceneName);
            }
        }

        /// <summary>
        /// 根据当前的场景名称执行相应的返回功能操作.
        /// </summary>
        /// <param name="sceneName"></param>
        protected abstract void OnEscape(string sceneName);
    }
}
