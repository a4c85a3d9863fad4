/*
 * On Android builds, a press of the back button shows the closing advertisement. In the editor it
 * does nothing.
 */
using Talmenix.Uno;
using UnityEngine;

namespace Talmenix.Product
{
    /// <summary>
    /// 正常的返回功能.
    /// </summary>
    public class BabyEscapeAndroid : BabyEscapeModuleBase
    {
        public override void OnEscapeClick()
        {
            // 在安卓上如果唤起返回处理, 那么就进行返回功能.
            // Editor上不允许
            if (!Application.isEditor)
            {
                BabyAndroid.ShowClosingAdvertisement();
            }
        }
    }
}
