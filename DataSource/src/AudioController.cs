/*
 * Keeps one AudioSource's enabled flag in step with AudioMngr's global switches, music for BGM
 * sources and sound otherwise. It finds the source in Start and syncs once, then resyncs on each
 * onOptionChanged while the component is enabled.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public enum Type
    {
        Sound,
        BGM,
    }

    [SerializeField]
    AudioSource m_target;
    public Type sourceType = Type.Sound;

    void Start()
    {
        if (null == m_target)
        {
            m_target = GetComponent<AudioSource>();
        }

        SyncAudioOption();
    }

    void OnEnable()
    {
        AudioMngr.onOptionChanged += SyncAudioOption;
    }

    void OnDisable()
    {
        AudioMngr.onOptionChanged -= SyncAudioOption;
    }

    void SyncAudioOption()
    {
        if (null != m_target)
        {
            m_target.enabled = sourceType == Type.BGM ? AudioMngr.enableBGM : AudioMngr.enableSound;
        }
    }
}
