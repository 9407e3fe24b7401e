/*
 * Plays background music from child Playlist objects named after BGMIndex values. Update watches
 * index: on a change it looks up the matching child's playlist and starts a random clip. When the
 * source stops, another clip from the same list starts. Nothing happens while the BGM switch is
 * off.
 */
using UnityEngine;

public class BGMMngr : SingleBehaviour<BGMMngr>
{
    public static BGMIndex currentLevelBGM
    {
        get
        {
            try
            {
                // The level name must match a BGMIndex member name exactly; any parse failure
                // gives None.
                return (BGMIndex)System.Enum.Parse(typeof(BGMIndex), User.main.levelData.currentLevelName);
            }
            catch (System.Exception)
            {
                return BGMIndex.None;
            }
        }
    }

    void Start()
    {
        if (AudioMngr.enableBGM)
        {
            Play();
        }
    }

    Playlist m_playlist;
    public AudioSource source;
    [SerializeField]
    BGMIndex m_index;

    BGMIndex m_currentIndex;

    void Update()
    {
        if (AudioMngr.enableBGM)
        {
            if (m_currentIndex != index)
            {
                m_currentIndex = index;
                m_playlist = GetPlaylist();

                Play();
            }
            else
            {
                if (source.isPlaying == false && null != m_playlist)
                {
                    m_playlist.Next();
                    Play();
                }
            }
        }
    }

    Playlist GetPlaylist()
    {
        // Looks for a direct child whose name equals the enum name, for example "MainUI".
        Transform group = transform.Find(index.ToString());
        if (null != group)
        {
            return group.GetComponent<Playlist>();
        }

        return null;
    }

    public float volumeScale = 1f;

    public void Play()
    {
        // An index with no playlist stops and disables the source, so that index is silent.
        if (null == m_playlist)
        {
           source.Stop();
           source.enabled = false;
        }
        else
        {
            if (!source.enabled)
            {
                source.enabled = true;
            }

            var music = m_playlist.Next();

            source.clip = music.clip;
            // Final volume is volumeScale times the clip's own volume, for example 0.5 × 0.8 =
            // 0.4.
            source.volume = volumeScale * music.volume;
            source.Play();
        }
    }

    public BGMIndex index
    {
        get
        {
            return m_index;
        }

        set
        {
            if (m_index != value)
            {
                m_index = value;
            }
        }
    }
}
