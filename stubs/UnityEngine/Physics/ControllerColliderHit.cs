// Part of the engine stand-in (UnityEngine): ControllerColliderHit, what OnControllerColliderHit receives.
namespace UnityEngine
{
	/// <summary>
	/// A collider that stopped a <see cref="CharacterController.Move"/>: where, and with which surface normal.
	/// </summary>
	public class ControllerColliderHit
	{
		private readonly Collider m_Collider;
		private readonly Vector3 m_Point;
		private readonly Vector3 m_Normal;

		internal ControllerColliderHit(Collider collider, Vector3 point, Vector3 normal)
		{
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
		}

		/// <summary>The collider it met.</summary>
		public Collider collider
		{
			get { return m_Collider; }
		}

		/// <summary>Where the controller touched the collider, in world space.</summary>
		public Vector3 point
		{
			get { return m_Point; }
		}

		/// <summary>The normal of the surface met.</summary>
		public Vector3 normal
		{
			get { return m_Normal; }
		}
	}
}
