/*
 * Each frame reads the live particles. For each one inside the field, it either adds its cell's
 * velocity scaled by the global delta time or replaces its velocity with it, then writes all of
 * them back.
 */
using UnityEngine;

public class VectorFieldParticleModifier : MonoBehaviour {

	public enum Application {
		Additive, Absolute
	}

	public VectorField field;
	public Application applicationMethod;
	
	private ParticleSystem particleSystem;


	void Awake () {

		particleSystem = GetComponent<ParticleSystem>();
	
	}

	void Update () {

		// A new buffer sized to maxParticles is made each frame; GetParticles returns how many
		// entries are valid.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSystem.maxParticles];
		int count = particleSystem.GetParticles(particles);

		for (int i = 0; i < count; ++i) {
			ParticleSystem.Particle p = particles[i];
			
			if (field.IsInField(p.position)) {
				VectorFieldPoint point = field.GetClosestFieldPoint(p.position);

				switch (applicationMethod) {
				case Application.Additive:
					p.velocity += point.Velocity * TimeManager.GlobalDeltaTime;
					break;
				case Application.Absolute:
					p.velocity = point.Velocity;
					break;
				}

				// Particle is a struct, so the changed copy must be stored back into the array.
				particles[i] = p;
			}
		}

		particleSystem.SetParticles(particles, count);

	}

}
