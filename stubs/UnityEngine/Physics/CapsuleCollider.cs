// Part of the engine stand-in (UnityEngine): CapsuleCollider, a capsule given by centre, radius, height and axis.
namespace UnityEngine
{
	/// <summary>
	/// A capsule collider; physics tests the world-space bounds of the capsule.
	/// </summary>
	public class CapsuleCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private float m_Radius = 0.5f;
		[SerializeField] private float m_Height = 2f;
		[SerializeField] private int m_Direction = 1;

		/// <summary>The capsule's centre in the object's local space.</summary>
		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		/// <summary>The radius of the capsule's ends.</summary>
		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		/// <summary>The full height, end to end (never less than twice the radius in effect).</summary>
		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>The local axis the capsule runs along: 0 x, 1 y, 2 z.</summary>
		public int direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		internal override Bounds WorldBounds()
		{
			float r = Mathf.Abs(m_Radius);
			Vector3 extents = new Vector3(r, r, r);
			int axis = Mathf.Clamp(m_Direction, 0, 2);
			extents[axis] = Mathf.Max(Mathf.Abs(m_Height) * 0.5f, r);
			return LocalBoxToWorld(m_Center, extents);
		}
	}
}
