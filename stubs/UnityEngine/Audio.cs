// Stand-in for the Unity engine: audio. Nothing is heard; a source keeps what it plays until stopped.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float time { get; set; }
        public int priority { get; set; } = 128;
        /// <summary>
        /// Stays true after Play until Stop or Pause, since no time passes for the clip. In Unity
        /// it turns false when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get { return m_Playing && clip != null; } }
        /// <summary>The clips played with PlayOneShot, newest last.</summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play() { m_Playing = true; time = 0f; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void UnPause() { m_Playing = clip != null; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
