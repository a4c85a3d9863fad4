using System.Collections.Generic;

namespace Talmenix.Uno
{
	/// <summary>
	/// Creates the audio channels and keeps them until they are destroyed.
	/// </summary>
	public static class AudioMaster
	{
		private static readonly List<AudioChannel> channels = new List<AudioChannel>();

		/// <summary>
		/// The loader of channels created without one; at first an AssetBundleManagerAudioLoader.
		/// </summary>
		public static IAudioLoader DefaultAudioLoader { get; set; } = new AssetBundleManagerAudioLoader();

		/// <summary>
		/// Its key is the app language, e.g. "zh" or "en".
		/// </summary>
		public static IAudioLocalizedKey LocalizedKey { get; } = new LanguageKey();

		public static IEnumerable<AudioChannel> Channels
		{
			get { return channels; }
		}

		/// <summary>
		/// A null loader means DefaultAudioLoader.
		/// </summary>
		public static AudioChannel Create(string id, IAudioLoader loader, AudioPlayMode mode)
		{
			var channel = new AudioChannel(id, loader ?? DefaultAudioLoader, mode);
			channels.Add(channel);
			return channel;
		}

		/// <summary>
		/// Removes the channel and disposes its audio.
		/// </summary>
		public static void Destroy(AudioChannel channel)
		{
			channels.Remove(channel);
			channel.DisposeAll();
		}

		private class LanguageKey : IAudioLocalizedKey
		{
			public string GetKey()
			{
				return BasicEntryInternalExt.GetLanguage(BasicEntry.Ins);
			}
		}
	}
}
