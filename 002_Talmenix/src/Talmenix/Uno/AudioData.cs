using UnityEngine;

namespace Talmenix.Uno
{
	/// <summary>
	/// One clip on an AudioSource of its own GameObject. A scene load destroys it unless it is
	/// marked as cross-scene audio.
	/// </summary>
	public class AudioData
	{
		private AudioSource source;
		private bool started;

		internal AudioData(string key, AudioClip clip, bool loop, bool mute, float pitch)
		{
			Key = key;
			AutoDispose = true;
			source = new GameObject("Audio " + key).AddComponent<AudioSource>();
			source.clip = clip;
			source.loop = loop;
			source.mute = mute;
			source.pitch = pitch;
			source.gameObject.AddComponent<AutoDisposer>().Data = this;
		}

		public string Key { get; private set; }

		/// <summary>
		/// True by default: the audio disposes itself when its clip ends (a looping one never does).
		/// </summary>
		public bool AutoDispose { get; set; }

		public bool IsPlaying
		{
			get { return source != null && source.isPlaying; }
		}

		/// <summary>
		/// The clip was loaded and the audio is neither disposed nor destroyed.
		/// </summary>
		public bool IsLoaded
		{
			get { return source != null && source.clip != null; }
		}

		public float Volume
		{
			get { return source.volume; }
			set { source.volume = value; }
		}

		internal bool Mute
		{
			set { source.mute = value; }
		}

		public void Play()
		{
			started = true;
			source.Play();
		}

		public void Stop()
		{
			started = false;
			source.Stop();
		}

		/// <summary>
		/// Plays again from the start.
		/// </summary>
		public void ReStart()
		{
			source.Stop();
			Play();
		}

		public void DisposeAudio()
		{
			if (source != null)
				Object.Destroy(source.gameObject);
			source = null;
		}

		/// <summary>
		/// Keeps the audio across scene loads.
		/// </summary>
		public AudioData MarkAsCrossSceneAudio()
		{
			Object.DontDestroyOnLoad(source.gameObject);
			return this;
		}

		private class AutoDisposer : MonoBehaviour
		{
			public AudioData Data;

			void Update()
			{
				// Stop() clears started, so only a clip that ended by itself is disposed.
				if (Data.AutoDispose && Data.started && !Data.IsPlaying)
					Data.DisposeAudio();
			}
		}
	}
}
