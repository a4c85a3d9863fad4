using Talmenix.Uno;

namespace Talmenix.Product
{
    /// <summary>
    /// One entry to the natives: iOS goes to BabyIOS, Android to BabyAndroid; on other platforms
    /// every call does nothing.
    /// </summary>
    public class NativeEntry : LazyEasyAccess<NativeEntry>
    {
        public void ShowAdView(ADPosition position)
        {
            if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform())
            {
                BabyIOS.ShowAdView(position);
            }
            else if (LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform())
            {
                // Java knows the position by its number.
                BabyAndroid.CallStatic("showAdView", (int)position);
            }
        }

        public void HideAdView()
        {
            if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform())
            {
                BabyIOS.HideAdView();
            }
            else if (LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform())
            {
                BabyAndroid.CallStatic("hideAdView");
            }
        }

        /// <summary>
        /// iOS opens the app's own YouTube channel and ignores the url.
        /// </summary>
        public void OpenYouTubeWebView(string url)
        {
            if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform())
            {
                BabyIOS.JumpYouTubeChannel();
            }
            else if (LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform())
            {
                BabyAndroid.CallStatic("openYouTubeWebView", url);
            }
        }

        public void PlayVideoList(string url)
        {
            if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform())
            {
                BabyIOS.PlayVideoList(url);
            }
            else if (LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform())
            {
                BabyAndroid.CallStatic("playVideoList", url);
            }
        }

        /// <summary>
        /// The native switch value of the key; null on platforms without natives.
        /// </summary>
        public string GetStringForKey(string key)
        {
            if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform())
            {
                return BabyIOS.GetBBAdStateForKey(key);
            }
            if (LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform())
            {
                return BabyAndroid.CallStatic<string>("getStringForKey", key);
            }
            return null;
        }

        /// <summary>
        /// Opens the store page of the app id; iOS sends no completion message.
        /// </summary>
        public void LaunchMarket(string id)
        {
            if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform())
            {
                BabyIOS.ShowAppStore(id, string.Empty);
            }
            else if (LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform())
            {
                BabyAndroid.CallStatic("launchMarket", id);
            }
        }
    }
}
