// Stand-in for Unity's audio: an AudioSource holds its clip, loop, volume and playing state; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }

        public void Stop() { isPlaying = false; }

        /// <summary>A one-shot sound ends at once: clips have no length here.</summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
    }
}
