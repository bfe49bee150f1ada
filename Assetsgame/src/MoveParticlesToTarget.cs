/*
 * Steers each live particle of the assigned particle system toward a target transform and ends any
 * particle that gets close enough to it. OnEnable sizes a reusable particle buffer once. Each
 * LateUpdate copies the live particles into that buffer, changes their velocity and lifetime, and
 * writes them back.
 */
using DraneTro.Async;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(ParticleSystem))]
public class MoveParticlesToTarget : MonoBehaviour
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
    private float m_destroyDistance = 0.1f;

    private ParticleSystem.Particle[] m_particles;

    private void OnEnable()
    {
        // With no system assigned, the component turns itself off, so LateUpdate never reads a
        // null system.
        if (m_particleSystem == null)
        {
            enabled = false;
            return;
        }

        // The buffer holds the system's maximum particle count, so GetParticles can return every
        // live particle in one call.
        m_particles = new ParticleSystem.Particle[m_particleSystem.main.maxParticles];
    }

    private void LateUpdate()
    {
        if (!m_particleSystem.isPlaying)
        {
            return;
        }

        if (!m_target)
        {
            return;

        }

        var aliveParticlesCount = m_particleSystem.GetParticles(m_particles);
        for (int i = 0; i < aliveParticlesCount; i++)
        {
            var p = m_particles[i];
            var startVelocity = p.velocity;
            var targetVelocity = (m_target.position - p.position).normalized * m_speed;
            var VelocityDiff = targetVelocity - startVelocity;
            // The velocity moves toward the target velocity at m_speedAcceleration units per
            // second of unscaled time, so it still moves while timeScale is 0. For example, an
            // acceleration of 2 and a 0.5 s frame change the velocity by 1 unit.
            p.velocity += VelocityDiff.normalized * Time.unscaledDeltaTime * m_speedAcceleration;
            // Comparing squared lengths avoids a square root. For example, a distance of 0.1 is
            // compared as 0.01.
            if (Vector3.SqrMagnitude(m_target.position - p.position) < (m_destroyDistance * m_destroyDistance)) {
                p.remainingLifetime = 0;
            }
            // Particle is a struct, so the changed copy has to be stored back before SetParticles.
            m_particles[i] = p;
        }

        m_particleSystem.SetParticles(m_particles, aliveParticlesCount);
    }
}
