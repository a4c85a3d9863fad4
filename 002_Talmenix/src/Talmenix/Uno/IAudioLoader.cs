/*
 * Loads an AudioClip by key, with or without a language, either as a direct return or through an
 * onComplete callback, and exposes an IsAsyncLoader flag.
 */
using UnityEngine;

namespace Talmenix.Uno
{
    public interface IAudioLoader
    {
        bool IsAsyncLoader { get; }
        AudioClip Load(string key);
        AudioClip Load(string key,string lang);

        void Load(string key, System.Action<AudioClip> onComplete);
        void Load(string key, string lang, System.Action<AudioClip> onComplete);
    }
}
