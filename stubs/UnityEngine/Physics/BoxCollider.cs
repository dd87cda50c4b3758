// Part of the engine stand-in (UnityEngine): BoxCollider, a box given by its centre and size in the object's space.
namespace UnityEngine
{
	/// <summary>
	/// A box collider; physics tests the world-space bounds of the box.
	/// </summary>
	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private Vector3 m_Size = Vector3.one;

		/// <summary>The box's centre in the object's local space.</summary>
		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		/// <summary>The box's size in the object's local space.</summary>
		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Bounds WorldBounds()
		{
			return LocalBoxToWorld(m_Center, new Vector3(Mathf.Abs(m_Size.x), Mathf.Abs(m_Size.y), Mathf.Abs(m_Size.z)) * 0.5f);
		}
	}
}
