/*
 * Holds one follower tied to a particle by id: its Transform, GameObject, TrailRenderer and
 * lifetime, plus an enabled flag.
 */
using UnityEngine;

namespace ParticlePlayground
{
	public class PlaygroundFollower {
		public float lifetime;

		public Transform transform;
		public GameObject gameObject;
		public TrailRenderer trailRenderer;

		public int particleId;

		public bool enabled = true;

		public PlaygroundFollower(Transform setTransform, GameObject setGameObject, TrailRenderer setTrailRenderer, float setLifetime, int setParticleId) {
			transform = setTransform;
			gameObject = setGameObject;
			trailRenderer = setTrailRenderer;
			lifetime = setLifetime;
			particleId = setParticleId;
		}

		/// <summary>
		/// The copy shares the same Transform, GameObject and TrailRenderer references, and its
		/// enabled flag starts at true whatever this one holds.
		/// </summary>
		public PlaygroundFollower Clone() {
			return new PlaygroundFollower(transform, gameObject, trailRenderer, lifetime, particleId);
		}
	}
}
