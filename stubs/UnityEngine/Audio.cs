// Stand-in for UnityEngine.AudioSource and AudioClip (Unity 4 API): no sound is made; an
// AudioSource keeps its clip, volume and loop flag and whether it is playing.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        // Unity plays the clip on a temporary object; here nothing is heard or kept.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }
}
