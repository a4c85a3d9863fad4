using UnityEngine;

namespace Talmenix.Uno
{
	public class AudioAssetBundleUtil
	{
		public const string AUDIO_MANIFEST_FILE_NAME = "audiomanifest.bin";

		public const string ASSET_BUNDLE_EXTENSIONS = ".uab";

		public const string AM_PROTOCOL_MATCHING_PATTERN = "am://(.+?)/(.+)";

		public const string AM2_PROTOCOL_MATCHING_PATTERN = "am://(.+?)/(.+?)/(.+)";

		public static string DEFAULT_ROOT
		{
			get
			{
				var root = UnoCfg.App.GetString("am_assetbundle_path");
				// If no root path is configured, "app/audio" is used.
				if (string.IsNullOrEmpty(root))
					root = "app/audio";
				return root;
			}
		}

		public static string ABPathForAssetBundle
		{
			get
			{
				// Android players read bundles from inside the APK through the "!assets" suffix;
				// the editor and other platforms use the streaming assets folder.
				if (!Application.isEditor && LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform())
					return Application.dataPath + "!assets";
				return Application.streamingAssetsPath;
			}
		}

		public static string GetABPath(string baseUrl, string relativePath)
		{
			if (string.IsNullOrEmpty(baseUrl))
				throw new System.ArgumentNullException("baseUrl");

			// A leading "~" is replaced with the platform bundle location.
			if (baseUrl.StartsWith("~"))
			{
				baseUrl = PathUtil.Build(ABPathForAssetBundle, baseUrl.Substring(1));
			}

			// Every platform other than iOS gets the "android" folder.
			var platform = LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform() ? "ios" : "android";
			return PathUtil.Build(baseUrl, platform, relativePath);
		}
	}
}
