/*
 * Returns a random clip entry with its volume on each Next call, or null when the list is empty.
 */
using UnityEngine;

public class Playlist : MonoBehaviour
{
    [System.Serializable]
    public class AudioInfo
    {
        public AudioClip clip;
        public float volume = 1f;
    }

    public AudioInfo[] m_clipList;

    public AudioInfo Next()
    {
        if (m_clipList.Length == 0)
        {
            return null;
        }

        return m_clipList[UnityEngine.Random.Range(0, m_clipList.Length)];
    }
}
