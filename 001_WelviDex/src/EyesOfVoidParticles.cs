/*
 * Moves each newly seen particle of the attached system onto the surface found by a downward
 * raycast. It gives that particle an upright rotation axis and a random angle if it has none, then
 * records its final position so later frames skip it.
 */
using WelviDex.Extensions;
using System.Collections.Generic;
using UnityEngine;

public class EyesOfVoidParticles : MonoBehaviour
{
  private ParticleSystem particleSystem;
  private ParticleSystem.Particle[] particles;
  private HashSet<Vector3> knownParticlePositions;

  private void Start()
  {
    particleSystem = GetComponent<ParticleSystem>();
    Init();
  }

  private void Update()
  {
    RaycastHit hit;
    int aliveCount = particleSystem.GetParticles(particles);
    for (int i = 0; i < aliveCount; i++)
    {
      var particle = particles[i];
      if (knownParticlePositions.Contains(particle.position))
      {
        continue;
      }

      if (Physics.Raycast(particle.position.Horizontal() + transform.position.Vertical(), Vector3.down, out hit))
      {
        particle.position = hit.point;
      }
      particle.axisOfRotation = Vector3.up;
      if (particle.rotation == 0f)
      {
        particle.rotation = Random.Range(1, 359);
      }
      particles[i] = particle;
      knownParticlePositions.Add(particle.position);
    }

    particleSystem.SetParticles(particles, aliveCount);
  }

  private void Init()
  {
    // Sized to the system's maximum so GetParticles can return every live particle.
    particles = new ParticleSystem.Particle[particleSystem.maxParticles];
    knownParticlePositions = new HashSet<Vector3>();
  }
}
