// Stands in for UnityEngine.ParticleSystem: keeps its settings, play state, clock and the particles it is given; emits and draws nothing.
using System;

namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        private float duration = 5f;
        private bool looping = true;
        private int maxParticles = 1000;
        private MinMaxCurve startLifetime = new MinMaxCurve(5f);
        private bool emissionEnabled = true;

        private bool playing;
        private float playedFrom;
        private float startedAt;
        /// <summary>
        /// Particles never age here: they stay as SetParticles left them until Clear, Simulate or
        /// another SetParticles, while Unity counts down remainingLifetime and removes expired
        /// ones.
        /// </summary>
        private Particle[] particles = Array.Empty<Particle>();

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public bool isPlaying => playing && (looping || Elapsed < duration);

        /// <summary>Seconds into the current cycle, following game time while playing.</summary>
        public float time => playing ? looping ? Mathf.Repeat(Elapsed, duration) : Mathf.Min(Elapsed, duration) : playedFrom;

        private float Elapsed => playedFrom + Time.time - startedAt;

        public void Play() => Play(true);

        /// <summary>
        /// withChildren is ignored, so child systems are never played.
        /// </summary>
        public void Play(bool withChildren)
        {
            if (playing) return;
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            playing = false;
            playedFrom = 0f;
        }

        public void Clear() => Clear(true);
        public void Clear(bool withChildren) => particles = Array.Empty<Particle>();

        /// <summary>Restarts the system at time t and leaves it paused.</summary>
        public void Simulate(float t)
        {
            // Nothing is simulated: the particles are dropped instead of being emitted over t
            // seconds as Unity does.
            playing = false;
            playedFrom = t;
            particles = Array.Empty<Particle>();
        }

        public int GetParticles(Particle[] particles)
        {
            var n = Math.Min(particles.Length, this.particles.Length);
            Array.Copy(this.particles, particles, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = new Particle[size];
            Array.Copy(particles, this.particles, size);
        }

        public partial struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public float duration { get => system.duration; set => system.duration = value; }
            public bool loop { get => system.looping; set => system.looping = value; }
            public int maxParticles { get => system.maxParticles; set => system.maxParticles = value; }
            public MinMaxCurve startLifetime { get => system.startLifetime; set => system.startLifetime = value; }
        }

        public partial struct EmissionModule
        {
            private readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }

        [Serializable]
        public partial struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public partial struct Particle
        {
            public Vector3 position;
            public float remainingLifetime;
            public float startLifetime;
        }
    }
}
