/*
 * Static calls that show or hide the banner ad on the NativeEntry instance from LazyEasyAccess,
 * with Show placing it at top center unless given another position.
 */
using Talmenix.Uno;
using UnityEngine;

namespace Talmenix.Product
{
    /// <summary>
    /// 横幅广告
    /// </summary>
    public class BannerAD
    {
        public static void Show(ADPosition position = ADPosition.TOP_CENTER)
        {
            LazyEasyAccess<NativeEntry>.Ins.ShowAdView(position);
        }

        public static void Hide()
        {
            LazyEasyAccess<NativeEntry>.Ins.HideAdView();
        }
    }
}
