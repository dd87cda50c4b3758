// Part of the engine stand-in (UnityEngine): SphereCollider, a sphere given by its centre and radius.
namespace UnityEngine
{
	/// <summary>
	/// A sphere collider; rays and overlaps test the sphere itself, moving bodies its bounds.
	/// </summary>
	public class SphereCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private float m_Radius = 0.5f;

		/// <summary>The radius in the object's space; the largest axis of the object's scale scales it.</summary>
		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override bool IsSphere
		{
			get { return true; }
		}

		internal override void GetSphere(out Vector3 center, out float radius)
		{
			Transform t = owner.transform;
			Vector3 scale = t.lossyScale;
			center = t.TransformPoint(m_Center);
			radius = Mathf.Abs(m_Radius) * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
		}

		internal override Bounds WorldBounds()
		{
			Vector3 c;
			float r;
			GetSphere(out c, out r);
			return new Bounds(c, Vector3.one * (2f * r));
		}
	}
}
