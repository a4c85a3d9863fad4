/*
 * Holds two named audio channels, created once by Init and exposed as Sfx and Voice. Muting walks
 * every loaded AudioSource and every AudioMaster channel.
 */
using System;
using Talmenix.Uno;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Talmenix.Product
{
  public static class BBAudio
  {
    private const string CHANNEL_PREFIX = "BBAudio.";
    private static Talmenix.Uno.AudioChannel[] channels;

    public static void Init(IAudioLoader audioLoader)
    {
      // Later calls are ignored, so the first loader wins. Sfx and Voice throw before the first
      // call because channels is still null.
      if (channels == null)
      {
        channels = new Uno.AudioChannel[]
        {
          AudioMaster.Create(CHANNEL_PREFIX + "sfx", audioLoader, AudioPlayMode.RandomPitch),
          AudioMaster.Create(CHANNEL_PREFIX + "voice", audioLoader, AudioPlayMode.OnlyOne),
        };
      }
    }

    public static Talmenix.Uno.AudioChannel Sfx
    {
      get { return channels[0]; }
    }

    public static Talmenix.Uno.AudioChannel Voice
    {
      get { return channels[1]; }
    }

    public static void SetMuteAll(bool mute, bool exceptBBAudio = true)
    {
      // This runs on every AudioSource whatever exceptBBAudio says, so BBAudio sources are
      // silenced too; only the channel Mute flag honours the exemption.
      PauseAll(mute);
      foreach (Talmenix.Uno.AudioChannel channel in AudioMaster.Channels)
      {
        if (exceptBBAudio && channel.ID.StartsWith(CHANNEL_PREFIX))
          continue;
        channel.Mute = mute;
      }
    }

    public static void PauseAll(bool isPause)
    {
      var audioSources = Resources.FindObjectsOfTypeAll<AudioSource>();
      foreach (AudioSource audioSource in audioSources)
      {
        if (isPause)
        {
          audioSource.volume = 0;
        }
        else
        {
          audioSource.volume = 1;
        }
      }
    }
  }
}
