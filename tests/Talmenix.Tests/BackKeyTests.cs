/*
 * Drives Escape presses through the player to check the back-key components.
 * GoogleChannelBackExample needs two presses to quit and shows a localized toast; a
 * BabyEscapeInternationalModuleBase subclass receives the current scene name; BabyEscapeAndroid
 * makes a closing-ad Java call; BabyEscapeEmpty shows a temporary warning canvas. Toasts and ads
 * are seen only as recorded Java calls.
 */
using System.Collections.Generic;
using System.Linq;
using Talmenix.Product;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Talmenix.Tests
{
	public class BackKeyTests : PlayerTest
	{
		/// <summary>
		/// Collects each scene name that OnEscape receives, in order.
		/// </summary>
		class SceneBack : BabyEscapeInternationalModuleBase
		{
			public readonly List<string> Names = new List<string>();
			protected override void OnEscape(string sceneName) { Names.Add(sceneName); }
		}

		/// <summary>
		/// The extra frame lets the components' per-frame update see the pressed key.
		/// </summary>
		static void Back()
		{
			Player.PressKey(KeyCode.Escape);
			Player.Frame();
		}

		static string[] Toasts()
		{
			return Player.JavaCalls.Where(c => c.Method == "showToast").Select(c => (string)c.Args[0]).ToArray();
		}

		[Fact]
		public void DoublePressInFirstSceneShowsTipThenQuits()
		{
			Player.Platform = RuntimePlatform.Android;
			Player.Language = SystemLanguage.French;
			Player.Scenes = new List<string> { "Welcome", "Home" };
			SceneManager.LoadScene(1);
			new GameObject("back").AddComponent<GoogleChannelBackExample>();

			Player.Frame();
			Assert.Empty(Toasts());
			Back();
			// The first press only shows the French tip. A second press within 100 frames quits.
			Assert.Equal(new[] { "Appuyez encore une fois pour quitter" }, Toasts());
			Assert.False(Player.QuitRequested);
			Player.Frames(100);
			Back();
			Assert.True(Player.QuitRequested);

			// With 125 frames between presses, the second press shows a new toast instead of
			// quitting, which makes three toasts in all. The quit window therefore lies between
			// 100 and 125 frames.
			Player.QuitRequested = false;
			Back();
			Player.Frames(125);
			Back();
			Assert.Equal(3, Toasts().Length);
			Assert.False(Player.QuitRequested);
		}

		[Fact]
		public void OtherScenesGetTheirNameAndMissingTipIsEmpty()
		{
			Player.Scenes = new List<string> { "Welcome", "Home", "Games/Puzzle", "Paint" };
			SceneManager.LoadScene(2);
			var back = new GameObject("back").AddComponent<SceneBack>();
			// DontDestroyOnLoad keeps the component alive across the later LoadScene, so it sees
			// both scenes.
			Object.DontDestroyOnLoad(back);
			Player.Frame();
			Back();
			SceneManager.LoadScene(3);
			Back();
			// "Games/Puzzle" is reported as "Puzzle", so only the last path segment is passed. The
			// base class shows no toast.
			Assert.Equal(new[] { "Puzzle", "Paint" }, back.Names);
			Assert.Empty(Toasts());

			Player.Language = SystemLanguage.German;
			// German has no tip text, and GetTip returns an empty string for it.
			Assert.Equal("", EscapeTipManager.GetTip());
		}

		[Fact]
		public void AndroidBackShowsClosingAdOnlyOnDevice()
		{
			new GameObject("back").AddComponent<BabyEscapeAndroid>();
			// In the editor the press makes no Java call. On a device it makes exactly one call,
			// showClosingAdvertisement.
			Player.IsEditor = true;
			Player.Frame();
			Back();
			Assert.Empty(Player.JavaCalls);
			Player.IsEditor = false;
			Back();
			Assert.Equal("showClosingAdvertisement", Player.JavaCalls.Single().Method);
		}

		[Fact]
		public void EmptyBackShowsOneWarningForThreeSeconds()
		{
			new GameObject("back").AddComponent<BabyEscapeEmpty>();
			Player.Frame();
			// Warnings are found by their object name across all live GameObjects.
			GameObject[] Warnings() { return GameObject.all.Where(g => g.name == "[BabyEscapeWarning]").ToArray(); }

			Back();
			var warning = Warnings().Single();
			Assert.NotNull(warning.GetComponent<Canvas>());
			Assert.NotNull(warning.GetComponentInChildren<Image>());
			Assert.Contains("GoogleChannelBackExample", warning.GetComponentInChildren<Text>().text);
			// A second press while the warning is up adds none. The warning is still there 170
			// frames after the first press and gone at 180; after that, a new press creates a new
			// one.
			Player.Frames(60);
			Back();
			Assert.Single(Warnings());
			Player.Frames(110);
			Assert.Single(Warnings());
			Player.Frames(10);
			Assert.Empty(Warnings());
			Back();
			Assert.Single(Warnings());
		}
	}
}
