namespace Talmenix.Uno.AssetBundleManager
{
    public static class Common
    {
        /// <summary>
        /// The chosen domain, e.g. "http://cdn.vendor.example/".
        /// </summary>
        public static string CommonBaseUrlName { get; set; }

        /// <summary>
        /// The download folder under a domain, "rootDownloadName/ios/" or "rootDownloadName/android/";
        /// null until CalCommonURL runs.
        /// </summary>
        public static string DownloadFolder { get; private set; }

        public static void CalCommonURL(string rootDownloadName)
        {
            // Every platform that is not iOS reads the "android" folder, as AudioAssetBundleUtil.GetABPath does.
            var platform = LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform() ? "ios" : "android";
            DownloadFolder = rootDownloadName + "/" + platform + "/";
        }
    }
}
