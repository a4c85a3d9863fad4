/*
 * Plays background music through one AudioChannel, keeping the current track in bgms[0] and the
 * previous one in bgms[1] so a switch cross-fades between them. Play decides whether to resume,
 * swap back to, or load a track, then SetFadeTime starts a countdown that Update decrements each
 * frame. UpdateVolume turns the remaining time into volumes, ramping slot 0 up to Volume and slot
 * 1 down until it stops. Stop reuses the same countdown to fade both slots out. Loaded tracks have
 * AutoDispose off, so this class disposes them when they leave slot 1 or fail to load.
 */
using UnityEngine;
using Talmenix.Uno;

/// <summary>
/// BGMPlayer，双通道循环播放，切换BGM时会进行音频淡化
/// </summary>
[ScriptExecutionOrder(-100)]
public class BGMPlayer: LazyMonoSingleton<BGMPlayer> {
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; only the first Play(key)
    /// sees it true.
    /// </summary>
    private static bool firstTimePlayBGM = true;

    /// <summary>
    /// Serves both as a floor for fadeTime, keeping the division defined, and as the volume below
    /// which a fading track is stopped.
    /// </summary>
    private const float ALMOST_ZERO = 0.0001f;

    [SerializeField]
    private float _volume = 1f;

    private float fadeTime = 0f;
    /// <summary>
    /// Seconds of fade left; UpdateVolume uses fadeTime - currentFadeTime as the elapsed part.
    /// </summary>
    private float currentFadeTime = 0f;
    private bool isStopping = false;

    private float stoppingVolume = 0f;

    private AudioData[] bgms = new AudioData[2];
    private AudioChannel ch;

    #region API
    /// <summary>
    /// BGM是否正在播放
    /// </summary>
    public bool IsPlaying {
        // Reflects slot 0 only; a track still fading out in slot 1 does not count.
        get {
            if (bgms[0] != null) {
                return bgms[0].IsPlaying;
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// BGM音量，0-1
    /// </summary>
    public float Volume {
        get {
            return _volume;
        }
        set {
            if (value < 0f) {
                value = 0f;
            } else if (value > 1f) {
                value = 1f;
            }

            _volume = value;
            UpdateVolume();
        }
    }

    /// <summary>
    /// 自定义AudioLoader
    /// </summary>
    /// <value></value>
    public IAudioLoader AudioLoader { get; set; }

    /// <summary>
    /// 当前正在播放的BGM
    /// </summary>
    /// <value></value>
    public string CurrentBGMKey {
        get {
            return bgms[0] != null ? bgms[0].Key : null;
        }
    }

    public AudioChannel Channel {
        get {
            return ch;
        }
    }
    #endregion

    protected override void OnAwake() {
        // The serialized _volume may hold a value below 0; assigning through the setter clamps it
        // and applies it to any loaded tracks.
        if (Volume < 0f) {
            Volume = 0f;
        }

        ch = AudioMaster.Create("uno.bgmplayer", null, AudioPlayMode.Multiple);
        DontDestroyOnLoad(gameObject);
    }

    protected override void OnDestroying() {
        AudioMaster.Destroy(ch);
    }

    #region Private
    /// <summary>
    /// 将BGM放入队列首位，释放最早的BGM
    /// </summary>
    /// <param name="ad"></param>
    private void Enqueue(AudioData ad) {
        // The displaced previous track is disposed before being overwritten, so at most two tracks
        // are held.
        AudioData old = bgms[1];

        if (old != null) {
            old.DisposeAudio();
        }
        bgms[1] = bgms[0];
        bgms[0] = ad;
    }

    private void Swap() {
        AudioData oldvalue = bgms[1];
        bgms[1] = bgms[0];
        bgms[0] = oldvalue;

        // The track returning from slot 1 may already have been stopped by its fade-out, so it is
        // restarted; the old current track moves to slot 1 and fades out.
        if (!bgms[0].IsPlaying) {
            bgms[0].ReStart();
        }
    }
    #endregion

    /// <summary>
    /// 播放指定key的BGM，使用AudioChannel播放指定BGM，仅当指定BGM与当前的BGM不同时，才会播放
    /// </summary>
    /// <param name="key"></param>
    public void Play(string key, float fadeInTime = 1f) {
        // Only the exact default of 1 is replaced, so the very first BGM starts at full volume
        // unless another fade time was passed.
        if (firstTimePlayBGM && fadeInTime == 1f) {
            fadeInTime = 0f;
        }

        firstTimePlayBGM = false;

        CheckAudioChannel();
        // If we're trying to play the current bgm
        if ((bgms[0] != null && bgms[0].Key == key)) {
            // Resuming a paused current track skips the fade-in, since fadeInTime is zeroed before
            // SetFadeTime.
            if (!bgms[0].IsPlaying) {
                bgms[0].Play();
                fadeInTime = 0f;
            }
        }
        // If we're trying to play the next bgm
        else if ((bgms[1] != null && bgms[1].Key == key)) {
            Swap();
        }
        // OTHHERWISE: create and enqueue it
        else {
            // New tracks are marked cross-scene and made non-auto-disposing, so their lifetime is
            // handled by Enqueue and CheckAudioChannel.
            AudioData ad = ch.Play(key, true).MarkAsCrossSceneAudio();
            ad.AutoDispose = false;
            Enqueue(ad);
        }

        // bgm淡入时间
        isStopping = false;
        SetFadeTime(fadeInTime);
    }

    /// <summary>
    /// 不依赖key，不使用AudioChannel进行播放，可能与key指向的bgm不一致
    /// </summary>
    public void Play(float fadeInTime = 1f) {
        if (bgms[0] != null && !bgms[0].IsPlaying) {
            bgms[0].Play();
        }

        // bgm淡入时间
        isStopping = false;
        SetFadeTime(fadeInTime);
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    /// <param name="fadeOutTime"></param>
    public void Stop(float fadeOutTime = 1f) {
        if (bgms[0] != null) {
            // The fade-out starts from slot 0's volume at this moment, and the same level is
            // applied to slot 1, so both reach zero together.
            stoppingVolume = bgms[0].Volume;
        }

        // bgm淡出时间
        isStopping = true;
        SetFadeTime(fadeOutTime);
    }

    #region MonoBehaviour
    void Update() {
        // UpdateVolume runs only while time is left; the frame that brings currentFadeTime to 0
        // applies the final volumes.
        if (currentFadeTime > 0f) {
            currentFadeTime = Mathf.Max(0f, currentFadeTime - Time.deltaTime);
            UpdateVolume();
        }
    }
    #endregion

    #region Help
    private void CheckAudioChannel() {
        if (ch == null) {
            // 上层设定了自定义的AudioLoader
            IAudioLoader loader = AudioLoader == null ? AudioMaster.DefaultAudioLoader : AudioLoader;
            ch = AudioMaster.Create("general.bgmplayer", loader, AudioPlayMode.Multiple);
        }

        // 如果加载失败、关卡切换，则跳过播放
        for (int j = 0; j < bgms.Length; j++) {
            // Tracks that are not loaded are disposed and cleared, so the branches in Play treat
            // them as absent and load the key again.
            if (bgms[j] != null && !bgms[j].IsLoaded) {
                bgms[j].DisposeAudio();
                bgms[j] = null;
            }
        }
    }

    private void SetFadeTime(float time) {
        fadeTime = time;
        currentFadeTime = fadeTime;

        // fadeTime为0，说明需要瞬间切换bgm
        if (fadeTime <= ALMOST_ZERO) {
            fadeTime = ALMOST_ZERO;
            UpdateVolume();
        }
    }

    private void UpdateVolume() {
        if (isStopping) {
            if (bgms[0] != null && bgms[0].IsPlaying) {
                // Scales from stoppingVolume down to 0 as the countdown runs out; the Volume > 0
                // check keeps tracks from being stopped when the player volume itself is 0.
                bgms[0].Volume = stoppingVolume * (1 - (fadeTime - currentFadeTime) / fadeTime);

                if (bgms[0].Volume < ALMOST_ZERO && Volume > 0f) {
                    bgms[0].Stop();
                }
            }

            if (bgms[1] != null && bgms[1].IsPlaying) {
                bgms[1].Volume = stoppingVolume * (1 - (fadeTime - currentFadeTime) / fadeTime);

                if (bgms[1].Volume < ALMOST_ZERO && Volume > 0f) {
                    bgms[1].Stop();
                }
            }
        } else {
            if (bgms[0] != null && bgms[0].IsPlaying) {
                // Example: Volume 0.8, fadeTime 2 and currentFadeTime 0.5 give an elapsed share of
                // 0.75, so slot 0 gets 0.6 and slot 1 below gets 0.2.
                bgms[0].Volume = Volume * (fadeTime - currentFadeTime) / fadeTime;
            }

            if (bgms[1] != null && bgms[1].IsPlaying) {
                bgms[1].Volume = Volume * (1 - (fadeTime - currentFadeTime) / fadeTime);

                if (bgms[1].Volume < ALMOST_ZERO && Volume > 0f) {
                    bgms[1].Stop();
                }
            }
        }
    }
    #endregion
}
