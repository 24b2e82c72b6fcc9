// Engine stand-in: the legacy ParticleSystem members; it keeps its settings and emits nothing.
namespace UnityEngine
{
    /// <summary>
    /// Keeps its settings, but Play, Pause and Simulate do nothing, unlike Unity, where they drive
    /// emission.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        public bool loop { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float duration { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startRotation { get; set; }

        public void Play() { }
        public void Play(bool withChildren) { }
        public void Pause(bool withChildren) { }
        public void Simulate(float t, bool withChildren) { }
    }
}
