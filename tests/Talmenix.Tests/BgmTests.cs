/*
 * Runs the BGMPlayer singleton through one long test: immediate first play, a cross-fade between
 * two 2-second music clips loaded through the audio manifest, survival across a scene load, a
 * fade-out stop, resume and volume clamping. Volumes are read back from the AudioSource playing
 * each clip.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>BGMPlayer loads through AudioMaster's default loader and the manifest (see AudioLoaderTests).</summary>
	public class BgmTests : PlayerTest
	{
		/// <summary>
		/// Both keys are in the unlocalized music bundle of module game, so their files sit
		/// directly under app/audio/game/music/.
		/// </summary>
		const string A = "am://game/music/a", B = "am://game/music/b";

		public BgmTests()
		{
			// The manifest must exist before BGMPlayer's first load creates the manager, which
			// reads it once.
			AudioLoaderTests.WriteManifest();
			WriteWav("app/audio/game/music/a.wav", 2);
			WriteWav("app/audio/game/music/b.wav", 2);
		}

		static AudioSource Track(string clip)
		{
			// Single throws if two sources hold clips of the same name, so each clip must play
			// from exactly one source.
			return Resources.FindObjectsOfTypeAll<AudioSource>().Single(s => s.clip.name == clip);
		}

		/// <summary>
		/// BGMPlayer.firstTimePlayBGM is static (only a process's first Play starts at once), so
		/// this one test owns every BGMPlayer case.
		/// </summary>
		[Fact]
		public void BgmPlaysCrossFadesSwapsBackStopsAndResumes()
		{
			var bgm = BGMPlayer.Ins;
			bgm.Play(A);
			Player.Frame();
			Assert.Equal(1f, Track("a").volume);
			Assert.True(bgm.IsPlaying);

			bgm.Play(B);
			// Halfway through the cross-fade (30 frames) both tracks are near 0.5. By 61 frames
			// the new track is at 1 and the old one has stopped, so the fade takes about 60
			// frames.
			Player.Frames(30);
			Assert.InRange(Track("b").volume, 0.45f, 0.55f);
			Assert.InRange(Track("a").volume, 0.45f, 0.55f);
			Player.Frames(31);
			Assert.Equal(1f, Track("b").volume);
			Assert.False(Track("a").isPlaying);
			Assert.Equal(B, bgm.CurrentBGMKey);

			bgm.Play(A);
			Player.Frames(61);
			Assert.True(Track("a").isPlaying && !Track("b").isPlaying);
			Assert.Equal(A, bgm.CurrentBGMKey);

			Player.Scenes.Add("Next");
			SceneManager.LoadScene("Next");
			Assert.Same(bgm, BGMPlayer.Ins);
			Assert.True(bgm.IsPlaying);

			// Stop(0.5f) fades over about half that time: near 0.5 after 15 frames and stopped
			// after 31. The current key is kept, which lets Play() with no argument resume it.
			bgm.Stop(0.5f);
			Player.Frames(15);
			Assert.InRange(Track("a").volume, 0.45f, 0.55f);
			Player.Frames(16);
			Assert.False(bgm.IsPlaying);
			Assert.Equal(A, bgm.CurrentBGMKey);

			bgm.Play();
			Player.Frames(61);
			Assert.True(bgm.IsPlaying);
			Assert.Equal(1f, Track("a").volume);

			// Volume is clamped to the range 0 to 1: setting 2 reads back 1, and setting -1 puts
			// the track at 0.
			bgm.Volume = 2;
			Assert.Equal(1f, bgm.Volume);
			bgm.Volume = -1;
			Assert.Equal(0f, Track("a").volume);
			bgm.Volume = 0.5f;
			Assert.Equal(0.5f, Track("a").volume);
		}
	}
}
