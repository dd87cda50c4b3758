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
