// Stand-in for the Unity engine's AudioSource and AudioClip: no sound is made, but a source keeps
// its settings and counts as playing for its clip's length in game time (until stopped when it loops).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        /// <summary>Seconds: samples over frequency.</summary>
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool playing;
        private float startedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }

        private float m_Volume = 1f;
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        public void Play()
        {
            playing = clip != null;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }

        public bool isPlaying
        {
            get { return playing && (loop || Time.time - startedAt < clip.length); }
        }
    }
}
