// Stand-in for the Unity engine's ParticleSystem and legacy ParticleEmitter: no particle is made or
// drawn, but they keep whether they play and emit, and their sizes.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool playing;
        private float startedAt;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool enableEmission { get; set; } = true;
        public float startSize { get; set; } = 1f;

        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }

        /// <summary>From Play until Stop, or for its duration when it does not loop.</summary>
        public bool isPlaying { get { return playing && (loop || Time.time - startedAt < duration); } }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }
}
