using System.Collections.Generic;
using UnityEngine;

namespace Talmenix.Uno
{
	/// <summary>
	/// Plays the clips its loader gives for keys, by the rule of its AudioPlayMode. Priority has no
	/// priority value, so it interrupts like IgnoreFromAny.
	/// </summary>
	public class AudioChannel
	{
		private readonly IAudioLoader loader;
		private readonly AudioPlayMode mode;
		private readonly List<AudioData> audios = new List<AudioData>();
		private bool mute;

		internal AudioChannel(string id, IAudioLoader loader, AudioPlayMode mode)
		{
			ID = id;
			this.loader = loader;
			this.mode = mode;
		}

		public string ID { get; private set; }

		/// <summary>
		/// Mutes the channel's audio, now and in later plays.
		/// </summary>
		public bool Mute
		{
			get { return mute; }
			set
			{
				mute = value;
				audios.RemoveAll(a => !a.IsLoaded);
				foreach (var audio in audios)
					audio.Mute = value;
			}
		}

		/// <summary>
		/// An ignored play returns the audio already playing that key.
		/// </summary>
		public AudioData Play(string key, bool loop)
		{
			audios.RemoveAll(a => !a.IsLoaded);
			if (mode == AudioPlayMode.IgnoreFromSameKey || mode == AudioPlayMode.MultipleIgnoreSameKey)
			{
				var same = audios.Find(a => a.Key == key && a.IsPlaying);
				if (same != null)
					return same;
			}

			if (mode != AudioPlayMode.Multiple && mode != AudioPlayMode.MultipleIgnoreSameKey &&
				mode != AudioPlayMode.RandomPitch)
			{
				foreach (var audio in audios.FindAll(a => a.IsPlaying))
				{
					if (audio.AutoDispose)
						audio.DisposeAudio();
					else
						audio.Stop();
				}
			}

			var pitch = mode == AudioPlayMode.RandomPitch ? Random.Range(0.9f, 1.1f) : 1f;
			var data = new AudioData(key, loader.Load(key), loop, mute, pitch);
			audios.Add(data);
			data.Play();
			return data;
		}

		internal void DisposeAll()
		{
			foreach (var audio in audios)
				audio.DisposeAudio();
			audios.Clear();
		}
	}
}
