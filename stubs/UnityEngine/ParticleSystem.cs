// Stand-in for the Unity engine: ParticleSystem. Particles move by their velocity and die at the
// end of their lifetime; nothing is drawn and no emission module runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // The engine's default start lifetime.
        private const float Lifetime = 5f;

        internal static readonly List<ParticleSystem> s_systems = new List<ParticleSystem>();

        [SerializeField] private int m_maxParticles = 1000;
        private readonly List<Particle> m_particles = new List<Particle>();
        private bool m_playing;

        public struct Particle
        {
            public Vector3 position;
            public Vector3 velocity;
            public float remainingLifetime;
        }

        public struct MainModule
        {
            internal ParticleSystem m_system;

            /// <summary>
            /// Read-only in this stub; Unity's MainModule.maxParticles can also be set.
            /// </summary>
            public int maxParticles { get { return m_system.m_maxParticles; } }
        }

        public MainModule main { get { return new MainModule { m_system = this }; } }

        public bool isPlaying { get { return m_playing; } }

        public int particleCount { get { return m_particles.Count; } }

        /// <summary>
        /// Only this system starts playing here, while Unity's Play() also plays child particle
        /// systems by default.
        /// </summary>
        public void Play()
        {
            m_playing = true;
            if (!s_systems.Contains(this))
            {
                s_systems.Add(this);
            }
        }

        /// <summary>
        /// Existing particles live on to the end of their lifetime.
        /// </summary>
        public void Stop()
        {
            m_playing = false;
        }

        /// <summary>
        /// New particles at rest at the system's position; it plays from now on.
        /// </summary>
        public void Emit(int count)
        {
            for (int i = 0; i < count && m_particles.Count < m_maxParticles; i++)
            {
                m_particles.Add(new Particle { position = transform.position, remainingLifetime = Lifetime });
            }
            Play();
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Math.Min(particles.Length, m_particles.Count);
            m_particles.CopyTo(0, particles, 0, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_particles.Clear();
            m_particles.AddRange(particles.Take(size));
        }

        internal static void Simulate(float deltaTime)
        {
            s_systems.RemoveAll(s => s.m_destroyed);
            foreach (var system in s_systems)
            {
                if (!system.gameObject.activeInHierarchy)
                {
                    continue;
                }
                var particles = system.m_particles;
                for (int i = particles.Count - 1; i >= 0; i--)
                {
                    var p = particles[i];
                    p.position += p.velocity * deltaTime;
                    p.remainingLifetime -= deltaTime;
                    if (p.remainingLifetime > 0f)
                    {
                        particles[i] = p;
                    }
                    else
                    {
                        particles.RemoveAt(i);
                    }
                }
            }
        }
    }
}
