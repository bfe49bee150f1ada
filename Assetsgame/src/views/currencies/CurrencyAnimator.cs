/*
 * Pulls particles toward a target and reports progress through events. One event fires for each
 * particle that passes the plane through the target facing this object, and another fires when no
 * particles remain, at which point the system is also stopped. The system, the live count and both
 * events are exposed for other code to use.
 */
using DraneTro.Async;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.game.views.currencies
{
    [RequireComponent(typeof(ParticleSystem))]
    [ExecuteInEditMode]
    public class CurrencyAnimator : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem m_particleSystem;

        [SerializeField]
        private Transform m_target;

        [SerializeField]
        private float m_speed = 1f;

        [SerializeField]
        private float m_speedAcceleration;

        [SerializeField]
        private UnityEvent m_onParticleDestroyed = new UnityEvent();

        [SerializeField]
        private UnityEvent m_onStop = new UnityEvent();

        private ParticleSystem.Particle[] m_particles;

        public ParticleSystem system { get { return m_particleSystem; } }
        public int particlesCount { get { return m_particleSystem.particleCount; } }
        public UnityEvent onStop { get { return m_onStop; } }
        public UnityEvent onParticleDestroyed { get { return m_onParticleDestroyed; } }

        private void OnEnable()
        {
            if (m_particleSystem == null)
            {
                enabled = false;
                return;
            }

            // Sized to the maximum particle count, so one GetParticles call returns all live
            // particles.
            m_particles = new ParticleSystem.Particle[m_particleSystem.main.maxParticles];
        }

        private void LateUpdate()
        {
            if (!m_target)
            {
                return;
            }

            if (!m_particleSystem.isPlaying)
            {
                return;
            }

            // This vector points from the target to this object. It is the normal of the plane
            // through the target that particles must cross.
            Vector3 planeNormal = this.transform.position - m_target.position;

            var aliveParticlesCount = m_particleSystem.GetParticles(m_particles);
            // A playing system with no live particles counts as finished, so onStop fires and the
            // system is stopped.
            if (aliveParticlesCount == 0)
            {
                onStop.Invoke();
                m_particleSystem.Stop();
                return;
            }

            for (int i = 0; i < aliveParticlesCount; i++)
            {
                var p = m_particles[i];
                var startVelocity = p.velocity;
                var targetVelocity = (m_target.position - p.position).normalized * m_speed;
                var VelocityDiff = targetVelocity - startVelocity;
                // The same steering as the particle mover: an acceleration per second of unscaled
                // time toward the target velocity.
                p.velocity += VelocityDiff.normalized * Time.unscaledDeltaTime * m_speedAcceleration;

                // A dot product of zero or less means the particle is on or past the plane. For
                // example, with this object at (0,0,0) and the target at (0,5,0), a particle at
                // (0,6,0) gives -5 and is ended.
                if (Vector3.Dot(planeNormal, p.position - m_target.position) <= 0)
                {
                    p.remainingLifetime = 0;
                    // Fires once for each particle ended in this frame.
                    m_onParticleDestroyed.Invoke();
                }

                m_particles[i] = p;
            }

            m_particleSystem.SetParticles(m_particles, aliveParticlesCount);
        }
    }
}
