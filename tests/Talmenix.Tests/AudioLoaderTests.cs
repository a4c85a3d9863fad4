using System;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>
	/// am:// keys to clips. LazyEasyAccess&lt;AudioManifestManagerV2&gt; reads the manifest once a
	/// process, from the data folder of the run that first loads through it, so every audio test
	/// class writes the same manifest in its constructor, before anything can create the manager.
	/// </summary>
	public class AudioLoaderTests : PlayerTest
	{
		/// <summary>
		/// Writing the manifest in the constructor puts it into each fresh data folder before a
		/// test body can first reach the manager.
		/// </summary>
		public AudioLoaderTests() { WriteManifest(); }

		/// <summary>Module "game": bundle "voice" localized, "sfx" and "music" not.</summary>
		internal static void WriteManifest()
		{
			// The manifest has one module, "game", with the bundles voice, sfx and music. Only
			// voice is marked localized, which is why only voice keys count as localized in the
			// tests below.
			var module = new AudioModuleManifest { CodeName = "game" };
			foreach (var name in new[] { "voice", "sfx", "music" })
				module.AssetBundles.Add(new AudioBundleManifest { Name = name, IsLocalized = name == "voice" });
			var manifest = new AudioManifest();
			manifest.Modules.Add(module);
			// This is the default root app/audio under StreamingAssets with the android platform
			// folder, the same form that ManifestPathFollowsRootAndPlatform checks.
			BinaryUtility.SerializeBinary(Player.DataPath + "/StreamingAssets/app/audio/android/audiomanifest.bin", manifest);
		}

		[Fact]
		public void CustomLoaderFindsClipsByLanguageThenExtensionOrder()
		{
			// The lengths tag each candidate: en copy 1 s, zh copy 2 s, unlocalized copy 3 s, _hd
			// variant 4 s.
			WriteWav("audio/en/hi.wav", 1);
			WriteWav("audio/zh/hi.wav", 2);
			WriteWav("audio/hi.wav", 3);
			WriteWav("audio/hi_hd.wav", 4);
			var localized = new CustomAudioLoader("audio", true, ".wav");
			// With the default language the en folder wins (1 s). After switching to
			// ChineseSimplified the zh copy wins (2 s), but an explicit "en" argument overrides
			// the player's language.
			Assert.Equal(1f, localized.Load("am://voice/hi").length);
			Player.Language = SystemLanguage.ChineseSimplified;
			Assert.Equal(2f, localized.Load("am://voice/hi").length);
			Assert.Equal(1f, localized.Load("am://voice/hi", "en").length);
			// Suffixes are tried in the order given. "_hd.wav" finds hi_hd.wav (4 s), and a
			// trailing backslash on the folder is accepted. When "_x.wav" matches nothing, the
			// next suffix ".wav" finds hi.wav (3 s).
			Assert.Equal(4f, new CustomAudioLoader("audio\\", false, "_hd.wav", ".wav").Load("am://sfx/hi").length);
			Assert.Equal(3f, new CustomAudioLoader("audio", false, "_x.wav", ".wav").Load("am://sfx/hi").length);

			// These three nulls produce exactly three error logs, in this order: the localized
			// miss naming zh, the unlocalized miss, then the empty key.
			Assert.Null(localized.Load("am://voice/nope"));
			Assert.Null(new CustomAudioLoader("audio", false, ".wav").Load("am://sfx/nope"));
			Assert.Null(localized.Load(""));
			Assert.Equal(new[] { "Error: 没有找到zh语言的名为: nope的音频资源", "Error: 没有找到名为: nope的音频资源.", "Error: 参数key为空" }, Player.Logs.FindAll(l => l.StartsWith("E")));
			Assert.Throws<ArgumentException>(() => localized.Load("voice/hi"));
		}

		[Fact]
		public void ManifestLoaderResolvesModuleBundleAndLanguage()
		{
			// The manifest loader reads from app/audio/<module>/<bundle>/, with a language folder
			// only for localized bundles.
			WriteWav("app/audio/game/voice/en/hi.wav", 1);
			WriteWav("app/audio/game/voice/zh/hi.wav", 2);
			WriteWav("app/audio/game/sfx/pop.wav", 3);
			var loader = new AssetBundleManagerAudioLoader();
			// The loader built with "Game" supplies the module itself, so its keys carry only
			// bundle and file. Module and bundle names match regardless of case: "Game/Voice"
			// finds game/voice.
			var inGame = new AssetBundleManagerAudioLoader("Game");
			Assert.Equal(1f, loader.Load("am://Game/Voice/hi").length);
			Assert.Equal(2f, loader.Load("am://game/voice/hi", "zh").length);
			Assert.Equal(3f, inGame.Load("am://sfx/pop").length);
			// IsLocalizedKey follows the manifest flag of the bundle: voice is true and sfx is
			// false. A two-part key on the loader without a module is not localized.
			Assert.True(loader.IsLocalizedKey("am://game/Voice/hi") && inGame.IsLocalizedKey("am://voice/hi"));
			Assert.False(loader.IsLocalizedKey("am://game/sfx/pop") || loader.IsLocalizedKey("am://voice/hi"));

			// A key whose module or bundle cannot be resolved returns null without logging. This
			// covers a two-part key without a module, an unknown module and an unknown bundle.
			// Only a known bundle with a missing file logs an error.
			Assert.Null(loader.Load("am://sfx/pop"));
			Assert.Null(loader.Load("am://other/sfx/pop"));
			Assert.Null(loader.Load("am://game/other/pop"));
			Assert.Empty(Player.Logs.FindAll(l => l.StartsWith("E")));
			Assert.Null(loader.Load("am://game/sfx/nope"));
			Assert.Null(loader.Load(null));
			Assert.Equal(new[] { "Error: 无法从ResourcesManager中加载正确的AudioClip,路径：app/audio/game/sfx/nope", "Error: 参数key为空" }, Player.Logs.FindAll(l => l.StartsWith("E")));
			Assert.Throws<ArgumentException>(() => loader.Load("game/sfx/pop"));
			// Both callback overloads of Load are unsupported on this loader, with or without a
			// language.
			Assert.Throws<NotSupportedException>(() => loader.Load("am://game/sfx/pop", c => { }));
			Assert.Throws<NotSupportedException>(() => loader.Load("am://game/sfx/pop", "en", c => { }));

			Assert.True(AMProtocolUtil.TryResolveProtocol("am://m/b/f/g", out var code, out var bundle, out var file));
			Assert.Equal(new[] { "m", "b", "f/g" }, new[] { code, bundle, file });
			Assert.False(AMProtocolUtil.TryResolveProtocol("m/b/f", out code, out bundle, out file));
		}

		[Fact]
		public void ManifestPathFollowsRootAndPlatform()
		{
			// With am_assetbundle_path set to snd, the root segment of the built path becomes snd
			// instead of app/audio.
			string Path() => AudioAssetBundleUtil.GetABPath("~" + AudioAssetBundleUtil.DEFAULT_ROOT, "m.bin");
			SetConfig("am_assetbundle_path = snd");
			Assert.Equal(Player.DataPath + "/StreamingAssets/snd/android/m.bin", Path());
			SetConfig();
			// IPhonePlayer selects the ios platform folder. On Android the path takes the
			// "!assets" form instead of /StreamingAssets.
			Player.Platform = RuntimePlatform.IPhonePlayer;
			Assert.Equal(Player.DataPath + "/StreamingAssets/app/audio/ios/m.bin", Path());
			Player.Platform = RuntimePlatform.Android;
			Assert.Equal(Player.DataPath + "!assets/app/audio/android/m.bin", Path());
			// An empty root is rejected with ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => AudioAssetBundleUtil.GetABPath("", "m.bin"));
		}
	}
}
