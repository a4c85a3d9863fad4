/*
 * Checks which Umeng events UmengEventStorage sends on an Android player by reading them back from
 * the Java calls the player records. Device sets the channel, kids flag, network and language
 * before each scenario. The Java handler answers the startup_state key from the startup field, so
 * a test can change that answer between events. Events turns the recorded onEvent calls into a
 * short string and clears them, so each assertion sees only the events sent since the previous
 * one.
 */
using System.Linq;
using Talmenix.Product;
using UnityEngine;
using Xunit;
using U = Talmenix.Product.UmengEventStorage;

namespace Talmenix.Tests
{
	/// <summary>J19: UmengEventStorage events reach the Android device through Analytics.</summary>
	public class AnalyticsTests : PlayerTest
	{
		public AnalyticsTests()
		{
			Player.Platform = RuntimePlatform.Android;
			// Every other Java call gets null, so startup_state reads as null until a test sets
			// startup.
			Player.JavaHandler = c => c.Method == "getStringForKey" && (string)c.Args[0] == "startup_state" ? startup : null;
		}

		string startup;

		void Device(string channel, bool kids, NetworkReachability net, SystemLanguage language = SystemLanguage.English)
		{
			// google is listed as an international channel and turn as a turn channel, so the
			// three channels used below each take a different branch.
			SetConfig("channel=" + channel, "international_channels=google", "turn_channels=turn", "for_kids=" + kids);
			Player.Reachability = net;
			Player.Language = language;
		}

		/// <summary>Events sent since the last look: the id's first 4 characters ("!" for Aiolos), then the labels.</summary>
		static string Events()
		{
			// For example, onEvent with an id beginning "a82e" and the labels "WIFI" and "en"
			// becomes "a82e WIFI en"; calls are joined with ";" in the order they were made.
			var s = string.Join(";", Player.JavaCalls.Where(c => c.Method.StartsWith("onEvent")).Select(c =>
				(c.Method == "onEvent4Aiolos" ? "!" : "") + string.Join(" ", c.Args.Select((a, i) => i == 0 ? ((string)a).Substring(0, 4) : a))));
			Player.JavaCalls.Clear();
			return s;
		}

		[Fact]
		public void CopyRightEventSendsItsNetworkAndReason()
		{
			Device("google", false, NetworkReachability.ReachableViaCarrierDataNetwork);
			U.CopyRightEvent(null);
			// A google-channel device sends two events per call, while the official and turn
			// channels below send a single 1EA6 event whose first label names the channel kind and
			// the network.
			Assert.Equal("a82e 数据网络 en;EE22 无wifi", Events());

			Player.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			// With startup_state "0" the reason in the second event changes; with "1" and a
			// portrait screen, the portrait reason is sent.
			startup = "0";
			U.CopyRightEvent(null);
			Assert.Equal("a82e WIFI en;EE22 关闭自媒体开关", Events());
			startup = "1";
			Player.ScreenWidth = 1080; Player.ScreenHeight = 1920;
			U.CopyRightEvent(null);
			Assert.Equal("a82e WIFI en;EE22 竖屏", Events());

			Device("official", false, NetworkReachability.ReachableViaLocalAreaNetwork);
			// A non-empty argument becomes the reason and an empty one falls back to the screen
			// reason, but startup_state "0" overrides even a given argument.
			U.CopyRightEvent("手写");
			U.CopyRightEvent("");
			startup = "0";
			U.CopyRightEvent("手写");
			Assert.Equal("1EA6 非跳转渠道_WIFI 手写;1EA6 非跳转渠道_WIFI 竖屏;1EA6 非跳转渠道_WIFI 关闭自媒体开关", Events());
			Device("turn", false, NetworkReachability.NotReachable);
			U.CopyRightEvent("手写");
			Assert.Equal("1EA6 跳转渠道_无网络 无wifi", Events());
		}

		static string BusHatAndNext()
		{
			U.BusCarVerifyPassEvent();
			U.BusCarClickTimesEvent();
			U.BusCarButtonExposureEvent();
			U.DoctorHatExposure("n");
			U.DoctorHatClick("n");
			U.DoctorHat_TixiPageExposure("n");
			U.NextLearnTarget_Click("n");
			U.NextLearnTarget_Install_Btn_Click("n");
			U.NextLearnTarget_Open_Btn_Click("n");
			U.StartUpPic_Exposure("k");
			U.SendUM4LearnSystemRecomend("s");
			return Events();
		}

		[Fact]
		public void BusHatNextAppAndStartUpEventsFollowChannelNetworkAndKids()
		{
			Device("official", false, NetworkReachability.ReachableViaLocalAreaNetwork);
			// The same eleven calls give 12 events here, 14 on the kids turn device and 12 on the
			// kids google device, with ids and labels that differ from device to device.
			Assert.Equal("27e9 ;!01C1;29da WIFI;e0ab WIFI;5086 n;36D1 n;C701 n;9967 WIFI n;d074 n;7583 n;488c 默认图 k;5512 非跳转渠道_WIFI s", BusHatAndNext());
			Device("turn", true, NetworkReachability.ReachableViaCarrierDataNetwork);
			Assert.Equal("27e9 数据网络;!01C1;29da 数据网络;5F6B 数据网络;e0ab 数据网络;3EC1 数据网络;BBBF n;6CE8 n;2331 n;9967 跳转渠道 n;d074 n;7583 n;488c 默认图 k;5512 跳转渠道_数据网络 s", BusHatAndNext());
			Device("google", true, NetworkReachability.ReachableViaLocalAreaNetwork);
			Assert.Equal("27e9 儿童榜;!01C1;88F8 儿童榜 en;4BDC 儿童榜 en;5086 n;36D1 n;C701 n;9967 WIFI n;d074 n;7583 n;D041 外语 en_k;5512 非跳转渠道_WIFI s", BusHatAndNext());
		}

		static string LeftLogo(string json)
		{
			// Single-object JSON goes through GCJsonHelper, and the first element of its result is
			// the ad.
			var data = GCJsonHelper.FromJson<BabyAdvertismentData>(json.Replace('\'', '"')).Single();
			U.LeftLogoClickEventUmeng(data);
			U.LeftLogoClickEventUmeng_International(data);
			U.Console_LeftExposureUmeng(data);
			U.Console_Left_UninstallApk_Exposure(data, "s");
			return Events();
		}

		[Fact]
		public void LeftLogoEventsKeyAdsByAgeOrDefaultImage()
		{
			Device("turn", true, NetworkReachability.ReachableViaLocalAreaNetwork, SystemLanguage.Chinese);
			// A one-age ad (mediaType 3) is labelled with its mediaAge plus 岁, an all-age ad with
			// 通龄, and a default ad with 默认图 and its appKey in place of an id.
			Assert.Equal("FE7F 3岁 a7;FC59 3岁 a7;17F7 3岁 a7;86CC 3岁 a7", LeftLogo("{'adID':'a7','adType':'selfad','mediaType':'3','mediaAge':'3','appKey':'com.a'}"));
			Assert.Equal("FE7F 通龄 a8;FC59 通龄 a8;17F7 通龄 a8;86CC 通龄 a8", LeftLogo("{'adID':'a8','adType':'selfad','mediaType':'2','mediaAge':'2'}"));
			Assert.Equal("FE7F 默认图 com.d;FC59 默认图 com.d;17F7 默认图 com.d;86CC 默认图 com.d", LeftLogo("{'adType':'default','mediaType':'1','appKey':'com.d'}"));
			// An empty mediaAge still gives the bare 岁 label, except in one event, which falls
			// back to the default-image label and the appKey.
			Assert.Equal("FE7F 岁 a6;FC59 岁 a6;17F7 默认图 com.f;86CC 岁 a6", LeftLogo("{'adID':'a6','adType':'selfad','mediaType':'3','mediaAge':'','appKey':'com.f'}"));
			// With a localApkPath one event is replaced by 9E4E, which carries the given "s" and
			// the appKey.
			Assert.Equal("FE7F 4岁 a9;FC59 4岁 a9;86CC 4岁 a9;9E4E s com.e", LeftLogo("{'adID':'a9','adType':'selfad','mediaType':'3','mediaAge':'4','appKey':'com.e','localApkPath':'/x.apk'}"));

			Device("google", false, NetworkReachability.ReachableViaLocalAreaNetwork);
			// On a non-kids google device in English only two events are sent, each label joining
			// a language tag to the id.
			Assert.Equal("9ED2 外语 en_a7;7595 外语 en_a7", LeftLogo("{'adID':'a7','adType':'selfad','mediaType':'3','mediaAge':'3'}"));
			Assert.Equal("C6D8 外语 en_com.d;4918 外语 en_com.d", LeftLogo("{'adType':'default','mediaType':'1','appKey':'com.d'}"));
			Player.Language = SystemLanguage.ChineseSimplified;
			// Switching the language to Chinese brings back the two age-labelled events and gives
			// the other two a zh label.
			Assert.Equal("FC59 3岁 a7;9ED2 中文 zh_a7;7595 中文 zh_a7;17F7 3岁 a7", LeftLogo("{'adID':'a7','adType':'selfad','mediaType':'3','mediaAge':'3'}"));
		}
	}
}
