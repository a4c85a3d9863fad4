/*
 * Checks remote switches on a simulated Android player. Each test instance has its own java
 * dictionary, which answers getStringForKey. Switches rebuilds uno.cfg through SetConfig and reads
 * the two PriveLixSwitches flags as a two-letter code. MVButton clicks, BannerAD calls,
 * SharedPreferences getters and NativeEntry are judged by the Java calls Player records, which
 * Sent formats and then clears.
 */
using System.Collections.Generic;
using System.Linq;
using Talmenix.Product;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J18: remote switches through NativeEntry, PriveLixSwitches, BannerAD, MVButton.</summary>
	public class SwitchTests : PlayerTest
	{
		/// <summary>
		/// A key absent here makes the handler return null through GetValueOrDefault.
		/// </summary>
		readonly Dictionary<string, string> java = new Dictionary<string, string>();

		public SwitchTests()
		{
			Player.Platform = RuntimePlatform.Android;
			Player.JavaHandler = c => c.Method == "getStringForKey" ? java.GetValueOrDefault((string)c.Args[0]) : null;
		}

		/// <summary>The Java calls since the last look, as "method(args)", but for the methods skipped (comma-separated).</summary>
		public static string Sent(string skip = "getStringForKey")
		{
			// Clearing after reading makes each call report only what happened since the previous
			// call.
			var s = string.Join(";", Player.JavaCalls.Where(c => skip == null || !skip.Split(',').Contains(c.Method)).Select(c => c.Method + "(" + string.Join(",", c.Args) + ")"));
			Player.JavaCalls.Clear();
			return s;
		}

		/// <summary>Switches for this uno.cfg and Java answers ("key=value"; *_state keys are Java's): "MY", "M-", ...</summary>
		string Switches(params string[] changes)
		{
			// The defaults make the current channel international with both buttons enabled. Both
			// Java states go back to "1" on each call, so one case's changes don't carry into the
			// next.
			var cfg = new Dictionary<string, string> { ["channel"] = "google", ["international_channels"] = "google", ["pure_package_channels"] = "pure",
				["enable_mv_button"] = "true", ["enable_youtube_button"] = "true", ["chinese_international"] = "false" };
			java["mv_state"] = java["youtube_state"] = "1";
			foreach (var kv in changes.Select(c => c.Split('='))) (kv[0].EndsWith("_state") ? java : cfg)[kv[0]] = kv[1];
			SetConfig(cfg.Select(p => p.Key + "=" + p.Value).ToArray());
			// Read after SetConfig, so the flags reflect the config just written.
			var s = PriveLixSwitches.Ins;
			return (s.MVButtonEnabled() ? "M" : "-") + (s.YoutubeEntryEnabled() ? "Y" : "-");
		}

		static void Click()
		{
			Player.Pointer(960, 540, true);
			Player.Frame();
			Player.Pointer(960, 540, false);
			Player.Frame();
		}

		[Fact]
		public void MVButtonOnAnAndroidDeviceOpensYouTubeOrTheVideoListAndBannerShows()
		{
			Switches();
			new GameObject("events").AddComponent<EventSystem>();
			var canvas = new GameObject("canvas", typeof(RectTransform), typeof(Canvas));
			var button = new GameObject("mv", typeof(RectTransform), typeof(Image));
			button.transform.SetParent(canvas.transform);
			// The call appears between 20 and 40 frames after the click, in line with this delay.
			button.AddComponent<MVButton>().activateDelay = 0.5f;
			Player.Frames(120);
			// Drops the calls made while the scene was set up.
			Sent();

			Click();
			Player.Frames(20);
			Assert.Equal("", Sent());
			Player.Frames(20);
			Assert.Equal("openYouTubeWebView()", Sent());
			Assert.Contains("Log: Youtube按钮被点击", Player.Logs);

			// A second click right after the first sends nothing within 60 frames.
			Click();
			Player.Frames(60);
			Assert.Equal("", Sent());

			// On a channel outside the international list the same button asks for playVideoList
			// instead.
			Switches("channel=official");
			Click();
			Player.Frames(60);
			Assert.Equal("playVideoList()", Sent());

			BannerAD.Show();
			BannerAD.Hide();
			// Show passes 0 to showAdView; Hide passes no arguments.
			Assert.Equal("showAdView(0);hideAdView()", Sent());
		}

		[Fact]
		public void SharedPreferencesSwitchesAreOffOnlyForZeroAndChineseInternationalTurnsFeaturesOff()
		{
			// A state is off only when it is "0". An empty startup state and "2" count as on, and
			// infix, absent from java and so null, counts as on too. MV and welcome-re return the
			// raw strings.
			java["banner"] = "0"; java["startup_state"] = ""; java["shutdown_state"] = "2";
			java["box_state"] = java["introduction_state"] = java["mv_state"] = "1"; java["welcome_re_state"] = "2";
			Assert.Equal(new[] { false, true, true, true, true, true }, new[] { SharedPreferences.GetBannerState(), SharedPreferences.GetStartupState(),
				SharedPreferences.GetShutdownState(), SharedPreferences.GetInfixState(), SharedPreferences.GetBoxState(), SharedPreferences.GetIntroductionState() });
			Assert.Equal("1 2", SharedPreferences.GetMVState() + " " + SharedPreferences.GetWelcomReState());

			// chinese_international turns box and introduction off and makes MV and welcome-re
			// "0", whatever Java holds.
			SetConfig("chinese_international = true");
			Assert.False(SharedPreferences.GetBoxState() || SharedPreferences.GetIntroductionState());
			Assert.Equal("0 0", SharedPreferences.GetMVState() + " " + SharedPreferences.GetWelcomReState());

			// Off Android, GetStringForKey returns null without a Java call, the banner counts as
			// on, and BannerAD and LaunchMarket send nothing.
			Player.Platform = RuntimePlatform.LinuxPlayer;
			Player.JavaCalls.Clear();
			Assert.Null(NativeEntry.Ins.GetStringForKey("banner"));
			Assert.True(SharedPreferences.GetBannerState());
			BannerAD.Show();
			NativeEntry.Ins.LaunchMarket("id");
			Assert.Empty(Player.JavaCalls);
		}

		[Fact]
		public void MVAndYouTubeSwitchesFollowChannelConfigAndJava()
		{
			Assert.Equal("MY", Switches());
			new PriveLixSwitches();
			// Creating a PriveLixSwitches logs both flags.
			Assert.Equal("Log: PriveLixSwitch:\n\tMVButtonEnabled: True\n\tYoutubeEntryEnabled: True", Player.Logs.Last());

			// With both flags off, adding an MVButton destroys its GameObject at once.
			Assert.Equal("--", Switches("channel=huawei"));
			var button = new GameObject("mv");
			button.AddComponent<MVButton>();
			Assert.True(button == null);
			Assert.Equal("--", Switches("channel=all_in_one"));
			// MV needs mv_state "1"; a youtube_state of "2" turns the Y entry off.
			Assert.Equal("-Y", Switches("mv_state=0"));
			Assert.Equal("M-", Switches("youtube_state=2"));
			Assert.Equal("--", Switches("youtube_state=0", "chinese_international=true"));
			Assert.Equal("-Y", Switches("enable_mv_button=false"));
			Assert.Equal("M-", Switches("enable_youtube_button=false"));
			// A pure-package channel stays off even when listed as international, and the official
			// channel keeps only MV.
			Assert.Equal("--", Switches("channel=pure", "international_channels=pure"));
			Assert.Equal("M-", Switches("channel=official"));

			// Off Android both flags are on, even with both Java states at "0".
			Player.Platform = RuntimePlatform.LinuxPlayer;
			Assert.Equal("MY", Switches("mv_state=0", "youtube_state=0"));
		}
	}
}
