/*
 * Runs the game's Android bridges on a simulated Android player and checks the Java calls they
 * record. It then repeats the same calls in the editor, where they must send nothing. Each test
 * installs a JavaHandler that answers only the methods it needs and gives null for the rest. The
 * AndroidJavaProxy listeners passed to Java are invoked directly, standing in for the Java side's
 * answer.
 */
using System.Linq;
using Talmenix.Product;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J20: BabyAndroidExpand, AppUpdatePlugin, AlertView and KeyChainPrefs on an Android device.</summary>
	public class AndroidBridgeTests : PlayerTest
	{
		public AndroidBridgeTests()
		{
			// BabyAndroidExpand binds its Java class when first touched outside the editor.
			Assert.False(BabyAndroidExpand.IsFullScreenSize);
			Player.Platform = RuntimePlatform.Android;
		}

		[Fact]
		public void BabyAndroidExpandReachesTheJavaSideAndReturnsEarlyInTheEditor()
		{
			// Only com.b counts as installed on the Java side, and the permission check answers
			// -1.
			Player.JavaHandler = c => c.Method == "isAppInstalled" ? (object)((string)c.Args[0] == "com.b") : c.Method == "checkSelfPermission" ? -1 : null;
			// The game's own identifier is answered true without asking Java: the recorded calls
			// below begin with isAppInstalled(com.b).
			Assert.Equal(new[] { true, true, false }, new[] { Player.Identifier, "com.b", "com.c" }.Select(BabyAndroidExpand.IsAppInstalled));
			BabyAndroidExpand.InstallApp("/b.apk");
			BabyAndroidExpand.UnInstallApp("com.b");
			BabyAndroidExpand.MakeText("hi");
			BabyAndroidExpand.LaunchApp("com.b");
			BabyAndroidExpand.LaunchMarket("com.b");
			BabyAndroidExpand.LaunchSamsungMarket("com.b");
			Assert.Equal(-1, BabyAndroidExpand.CheckExternalStoragePermission());
			Assert.False(BabyAndroidExpand.HasRecordPermissionAuthorization());
			// Every install, launch, market and record-permission call goes to the PluginSystem
			// Java class.
			Assert.All(Player.JavaCalls.Where(c => c.Method.Contains("App") || c.Method.Contains("ark") || c.Method == "HasRecordPermission"),
				c => Assert.Equal("com.lormevo.talmenix.plugins.PluginSystem", c.Class));
			// MakeText goes through the current activity and runOnUiThread and passes 2 after the
			// text; the storage permission check fetches the current activity first.
			Assert.Equal("isAppInstalled(com.b);isAppInstalled(com.c);installApp(/b.apk);uninstallApp(com.b);currentActivity();runOnUiThread(UnityEngine.AndroidJavaRunnable);" +
				"makeText(hi,2);launchApp(com.b);launchMarket(com.b);launchSamsungMarket(com.b);currentActivity();checkSelfPermission(android.permission.WRITE_EXTERNAL_STORAGE);HasRecordPermission()",
				SwitchTests.Sent(null));

			// A width of 2340 counts as full screen with the default height, and so does 1080 by
			// 2340, so the check holds in either orientation.
			Player.ScreenWidth = 2340;
			Assert.True(BabyAndroidExpand.IsFullScreenSize);
			Player.ScreenWidth = 1080; Player.ScreenHeight = 2340;
			Assert.True(BabyAndroidExpand.IsFullScreenSize);

			// In the editor every method returns at once (IsAppInstalled false, the permission
			// check 0, record permission true) and makes no Java call.
			Player.IsEditor = true;
			Assert.False(BabyAndroidExpand.IsAppInstalled("com.b"));
			BabyAndroidExpand.InstallApp("/b.apk");
			BabyAndroidExpand.UnInstallApp("com.b");
			BabyAndroidExpand.MakeText("hi");
			BabyAndroidExpand.LaunchApp("com.b");
			BabyAndroidExpand.LaunchMarket("com.b");
			BabyAndroidExpand.LaunchSamsungMarket("com.b");
			Assert.Equal(0, BabyAndroidExpand.CheckExternalStoragePermission());
			Assert.True(BabyAndroidExpand.HasRecordPermissionAuthorization());
			Assert.Empty(Player.JavaCalls);
		}

		[Fact]
		public void AppUpdatePluginAsksJavaAndHandsTheUpdateUrlToTheGame()
		{
			// A ThreadHelper is placed in the scene and a frame is run before the calls are read;
			// the listener passed to getUpdateInfo is its third argument.
			new GameObject("threads").AddComponent<ThreadHelper>();
			string url = null;
			AppUpdatePlugin.SelfUpdate(true);
			AppUpdatePlugin.GetUpdateInfo("com.t", 7, u => url = u);
			Player.Frame();
			var listener = (AndroidJavaProxy)Player.JavaCalls.Last().Args[2];
			Assert.Equal("selfUpdate(True);getUpdateInfo(com.t,7,Talmenix.Product.AppUpdateListener)", SwitchTests.Sent());
			Assert.Equal("com.talmenix.listeners.AppUpdateListener", listener.javaInterfaceName);
			// Invoking onCheckComplete, as Java would, hands its URL to the callback given to
			// GetUpdateInfo.
			listener.Invoke("onCheckComplete", new object[] { "http://u/t.apk" });
			Assert.Equal("http://u/t.apk", url);

			// With chinese_international set, GetUpdateInfo answers "" at once.
			SetConfig("chinese_international = true");
			AppUpdatePlugin.SelfUpdate(true);
			AppUpdatePlugin.GetUpdateInfo("com.t", 7, u => url = u);
			Assert.Equal("", url);
			Player.IsEditor = true;
			// In the editor this callback would set url to null, so url staying "" after two
			// frames shows it was not called within them; neither the international case nor the
			// editor leaves a Java call.
			AppUpdatePlugin.GetUpdateInfo("com.t", 7, u => url = null);
			Player.Frames(2);
			Assert.Equal("", url);
			Assert.Empty(Player.JavaCalls);
		}

		[Fact]
		public void AlertViewClickCallsTheGameWithTheButtonIndex()
		{
			int pressed = -1;
			AlertView.ShowAlert("t", "m", "ok", "no", i => pressed = i);
			// The second alert has no callback; invoking its listener below must not throw, and it
			// leaves pressed as the first alert set it.
			AlertView.ShowAlert("t", "m", "ok", "no");
			var call = Player.JavaCalls[0];
			Assert.Equal("com.lormevo.talmenix.plugins.PluginAlertDialog.showAlertDialog(t, m, ok, no, Talmenix.Product.AlertView+OnClickListener)", call.ToString());
			var listener = (AndroidJavaProxy)call.Args[4];
			Assert.Equal("com.lormevo.talmenix.plugins.PluginAlertDialog$OnClickListener", listener.javaInterfaceName);
			// Button index 1 reaches the first alert's callback.
			listener.Invoke("onClick", new object[] { 1 });
			((AndroidJavaProxy)Player.JavaCalls[1].Args[4]).Invoke("onClick", new object[] { 0 });
			Assert.Equal(1, pressed);
		}

		[Fact]
		public void KeyChainPrefsOnADeviceCachesAndWritesOnlyWithStoragePermission()
		{
			KeyChainPrefs.ClearCache();
			int permission = 0;
			// A permission of 0 means granted; getKeyChain answers "j" plus the key, so "j1" marks
			// a value that came from Java.
			Player.JavaHandler = c => c.Method == "checkSelfPermission" ? (object)permission : c.Method == "getKeyChain" ? "j" + c.Args[0] : null;
			KeyChainPrefs.SetKeyChain("k", "v");
			// The second identical set is not sent again: the expected calls hold only one
			// setKeyChain.
			KeyChainPrefs.SetKeyChain("k", "v");
			// "k" is read from the cache without a Java call, while "1" is fetched once and then
			// cached for the second read.
			Assert.Equal("v j1 j1", KeyChainPrefs.GetKeyChain("k") + " " + KeyChainPrefs.GetKeyChain("1") + " " + KeyChainPrefs.GetKeyChain("1"));
			KeyChainPrefs.ClearCache();
			KeyChainPrefs.DeleteKeyChain("k");
			Assert.Equal("setKeyChain(k,v);getKeyChain(1);deleteKeyChain(k)", SwitchTests.Sent("checkSelfPermission,currentActivity"));

			// With the permission denied, values still go to the cache but nothing reaches Java,
			// and a key that is not cached reads as "".
			permission = -1;
			KeyChainPrefs.SetKeyChain("k", "w");
			Assert.Equal("w", KeyChainPrefs.GetKeyChain("k"));
			Assert.Equal("", KeyChainPrefs.GetKeyChain("2"));
			KeyChainPrefs.DeleteKeyChain("k");
			Assert.Equal("", SwitchTests.Sent("checkSelfPermission,currentActivity"));
		}
	}
}
