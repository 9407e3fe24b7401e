/*
 * Holds the global music and sound switches, stored in User.main.option, and pushes each change
 * out to the scene. A changed switch is written, User is asked to save, every AudioSource of that
 * category is stopped, and onOptionChanged tells AudioController instances to enable or disable
 * their sources. A clip's category comes only from its name prefix. PlayClipAtPoint checks the
 * same switches before handing the clip to Unity.
 */
using UnityEngine;

public class AudioMngr : SingleBehaviour<AudioMngr>
{
    public static event System.Action onOptionChanged;

    [SerializeField]
    float m_actionSoundVolume = 1f;
    /// <summary>
    /// Falls back to full volume 1 when no AudioMngr instance exists.
    /// </summary>
    public static float actionSoundVolume
    {
        get
        {
            if (null != AudioMngr.main)
            {
                return AudioMngr.main.m_actionSoundVolume;
            }

            return 1f;
        }
    }

    static void NotifyOptionChanged()
    {
        if (onOptionChanged != null)
        {
            onOptionChanged();
        }
    }

    /// <summary>
    /// Scans every loaded AudioSource in the scene; a source with no clip counts as sound, not
    /// music.
    /// </summary>
    static void StopAllAudioSource(bool isBGM)
    {
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        foreach (var source in sources)
        {
            if (IsBGM(source.clip) == isBGM)
            {
                source.Stop();
            }
        }
    }

    /// <summary>
    /// Only the prefix counts, in any letter case: "Bgm_Title" is music, "Title_BGM" is sound.
    /// </summary>
    static bool IsBGM(AudioClip clip)
    {
        if (null != clip && clip.name.StartsWith("BGM", System.StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// BGM音频开关。
    /// </summary>
    /// <value>The enable BGM.</value>
    public static bool enableBGM
    {
        get
        {
            return User.main.option.enableBGM;
        }
        set
        {
            if (User.main.option.enableBGM != value)
            {
                User.main.option.enableBGM = value;
                User.NotifySave();
                StopAllAudioSource(true);
                NotifyOptionChanged();
            }
        }
    }

    /// <summary>
    /// 音效开关。
    /// </summary>
    /// <value>The enable sound.</value>
    public static bool enableSound
    {
        get
        {
            // Reports sound as on while no user data is loaded.
            if (null != User.main)
            {
                return User.main.option.enableSound;
            }

            return true;
        }
        set
        {
            if (User.main.option.enableSound != value)
            {
                User.main.option.enableSound = value;

                // NGUI's UI volume mirrors the switch: 1 when on, 0 when off.
                if (null != AudioMngr.main)
                {
                    AudioMngr.main.UpdateUISoundSetting();
                }


                User.NotifySave();
                StopAllAudioSource(false);
                NotifyOptionChanged();
            }
        }
    }

    /// <summary>
    /// 用法应和AudioSource.PlayClipAtPoint一致，
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="position"></param>
    /// <param name="volume"></param>
    static public void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
    {
        // The switches are checked only when an AudioMngr instance exists; without one the clip
        // always plays.
        if (null != AudioMngr.main)
        {
            if (IsBGM(clip))
            {
                if(!enableBGM)
                {
                    return;
                }
            }
            else if (!enableSound)
            {
                return;
            }
        }

        AudioSource.PlayClipAtPoint(clip, position, volume);
    }

    void UpdateUISoundSetting()
    {
        NGUITools.soundVolume = enableSound ? 1 : 0;
    }

    void Start()
    {
        UpdateUISoundSetting();
    }
}
