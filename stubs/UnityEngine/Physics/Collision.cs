// Part of the engine stand-in (UnityEngine): Collision, what OnCollisionEnter/Stay/Exit receive.
namespace UnityEngine
{
	/// <summary>
	/// A contact between a rigidbody and another collider, as one side sees it: the bodies' relative
	/// velocity.
	/// </summary>
	public class Collision
	{
		private readonly Vector3 m_RelativeVelocity;

		internal Collision(Vector3 relativeVelocity)
		{
			m_RelativeVelocity = relativeVelocity;
		}

		/// <summary>The relative linear velocity of the two bodies when they met.</summary>
		public Vector3 relativeVelocity
		{
			get { return m_RelativeVelocity; }
		}
	}
}
