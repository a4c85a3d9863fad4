/*
 * Checks AudioMaster channels end to end. It covers how each play mode handles a repeated or new
 * key, how an AudioData stops, restarts, mutes, changes volume and disposes across frames and
 * scene loads, and BBAudio's fixed channels with SetMuteAll. The constructor writes the manifest
 * and the two clips behind keys A and B, so every test loads files through the default loader.
 */
using System;
using System.Linq;
using Talmenix.Product;
using Talmenix.Uno;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>Channels load through AudioMaster's default loader and the manifest (see AudioLoaderTests).</summary>
	public class AudioChannelTests : PlayerTest
	{
		const string A = "am://game/sfx/a", B = "am://game/sfx/b";

		public AudioChannelTests()
		{
			AudioLoaderTests.WriteManifest();
			WriteWav("app/audio/game/sfx/a.wav", 1);
			WriteWav("app/audio/game/sfx/b.wav", 1);
		}

		static AudioSource[] Sources() { return Resources.FindObjectsOfTypeAll<AudioSource>(); }

		[Fact]
		public void EachModeStopsOrKeepsTheCurrentClip()
		{
			foreach (AudioPlayMode mode in Enum.GetValues(typeof(AudioPlayMode)))
			{
				var channel = AudioMaster.Create("test." + mode, null, mode);
				Assert.Contains(channel, AudioMaster.Channels);
				// Each mode plays A, A again and B in that order, so the asserts show whether a
				// repeated key returns the same AudioData and whether B stops the earlier clips.
				AudioData a = channel.Play(A, true), again = channel.Play(A, true), b = channel.Play(B, true);
				bool alongside = mode == AudioPlayMode.Multiple || mode == AudioPlayMode.MultipleIgnoreSameKey || mode == AudioPlayMode.RandomPitch;
				// Only the two IgnoreSameKey modes return the existing AudioData for a repeated
				// key; Multiple, MultipleIgnoreSameKey and RandomPitch keep earlier clips playing,
				// and every other mode stops them.
				Assert.Equal(mode == AudioPlayMode.IgnoreFromSameKey || mode == AudioPlayMode.MultipleIgnoreSameKey, again == a);
				Assert.Equal(alongside, a.IsPlaying);
				Assert.Equal(alongside, again.IsPlaying);
				Assert.True(b.IsPlaying);
				Assert.All(Sources(), s => Assert.InRange(s.pitch, 0.9f, 1.1f));
				// Pitch stays within 0.9 to 1.1 in every mode, and only RandomPitch moves it off 1
				// on every source.
				Assert.Equal(mode == AudioPlayMode.RandomPitch, Sources().All(s => s.pitch != 1));
				AudioMaster.Destroy(channel);
				Assert.DoesNotContain(channel, AudioMaster.Channels);
				// Destroying a channel unloads its audio as well as removing the channel from
				// Channels.
				Assert.False(b.IsLoaded);
			}
		}

		[Fact]
		public void AudioStopsRestartsMutesAndDisposesItself()
		{
			var channel = AudioMaster.Create("data", null, AudioPlayMode.Multiple);
			var once = channel.Play(A, false);
			var kept = channel.Play(B, false);
			kept.AutoDispose = false;
			var loop = channel.Play(A, true).MarkAsCrossSceneAudio();
			var stopped = channel.Play(B, true);
			stopped.Stop();
			channel.Mute = true;
			channel.Play(B, true);
			Assert.All(Sources(), s => Assert.True(s.mute));
			loop.Volume = 0.5f;
			Assert.Equal(0.5f, Sources()[2].volume);
			// A key with no file still returns an AudioData, but one that is not loaded.
			Assert.False(channel.Play("am://game/sfx/none", false).IsLoaded);

			// After 70 frames the one-shot clip has disposed itself, while the clip with
			// AutoDispose off, the stopped loop and the playing loop all stay loaded.
			Player.Frames(70);
			Assert.False(once.IsLoaded);
			Assert.True(kept.IsLoaded && !kept.IsPlaying && stopped.IsLoaded && !stopped.IsPlaying && loop.IsPlaying);
			kept.ReStart();
			Assert.True(kept.IsPlaying);
			Player.Scenes.Add("Next");
			SceneManager.LoadScene("Next");
			// Loading a scene unloads audio not marked as cross-scene, while the marked loop keeps
			// playing.
			Assert.False(kept.IsLoaded);
			Assert.True(loop.IsPlaying);
			loop.DisposeAudio();
			Assert.False(loop.IsLoaded || loop.IsPlaying);
			AudioMaster.Destroy(channel);
		}

		/// <summary>BBAudio.Init keeps its channels for the process: this is the one test that calls it.</summary>
		[Fact]
		public void BBAudioChannelsAreMadeOnceAndMuteOrPauseTheRest()
		{
			BBAudio.Init(null);
			var sfx = BBAudio.Sfx;
			// A second Init keeps the first channels, even when given another loader.
			BBAudio.Init(new CustomAudioLoader("none", false));
			Assert.Same(sfx, BBAudio.Sfx);
			AudioData s1 = sfx.Play(A, false), s2 = sfx.Play(A, false), v1 = BBAudio.Voice.Play(A, false), v2 = BBAudio.Voice.Play(B, false);
			Assert.True(s1.IsPlaying && s2.IsPlaying && v2.IsPlaying);
			// Voice stops its earlier clip when a new one starts, while Sfx plays both at once.
			Assert.False(v1.IsPlaying);

			var other = AudioMaster.Create("other", null, AudioPlayMode.Multiple);
			new GameObject("plain").AddComponent<AudioSource>();
			// With one argument, SetMuteAll mutes every channel except BBAudio's own and sets
			// every source's volume to 0, a plain AudioSource included; passing false as the
			// second argument mutes Sfx and Voice too.
			BBAudio.SetMuteAll(true);
			Assert.True(other.Mute);
			Assert.False(sfx.Mute || BBAudio.Voice.Mute);
			Assert.All(Sources(), s => Assert.Equal(0f, s.volume));
			BBAudio.SetMuteAll(true, false);
			Assert.True(sfx.Mute && BBAudio.Voice.Mute);
			BBAudio.SetMuteAll(false, false);
			Assert.False(other.Mute || sfx.Mute || BBAudio.Voice.Mute);
			Assert.All(Sources(), s => Assert.Equal(1f, s.volume));
			AudioMaster.Destroy(other);
		}
	}
}
