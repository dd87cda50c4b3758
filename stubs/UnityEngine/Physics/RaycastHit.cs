// Part of the engine stand-in (UnityEngine): RaycastHit, what a raycast or cast struck.
namespace UnityEngine
{
	/// <summary>
	/// One hit of a raycast or cast: the point, surface normal and distance, the collider, and for mesh colliders
	/// the triangle and its texture coordinate.
	/// </summary>
	public struct RaycastHit
	{
		private Vector3 m_Point;
		private Vector3 m_Normal;
		private Vector3 m_BarycentricCoordinate;
		private float m_Distance;
		private int m_TriangleIndex;
		private Vector2 m_TextureCoord;
		private Collider m_Collider;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
			m_TriangleIndex = -1;
			m_BarycentricCoordinate = Vector3.zero;
			m_TextureCoord = Vector2.zero;
		}

		/// <summary>Sets the triangle of a mesh collider that was hit.</summary>
		internal void SetTriangle(int triangleIndex, Vector3 barycentricCoordinate, Vector2 textureCoord)
		{
			m_TriangleIndex = triangleIndex;
			m_BarycentricCoordinate = barycentricCoordinate;
			m_TextureCoord = textureCoord;
		}

		/// <summary>Where the surface was struck, in world space.</summary>
		public Vector3 point
		{
			get { return m_Point; }
			set { m_Point = value; }
		}

		/// <summary>The normal of the surface that was struck.</summary>
		public Vector3 normal
		{
			get { return m_Normal; }
			set { m_Normal = value; }
		}

		/// <summary>The weights of the struck triangle's three corners at the point.</summary>
		public Vector3 barycentricCoordinate
		{
			get { return m_BarycentricCoordinate; }
			set { m_BarycentricCoordinate = value; }
		}

		/// <summary>How far along the ray (or cast) the hit is.</summary>
		public float distance
		{
			get { return m_Distance; }
			set { m_Distance = value; }
		}

		/// <summary>The index of the struck triangle of a mesh collider; -1 for other colliders.</summary>
		public int triangleIndex
		{
			get { return m_TriangleIndex; }
		}

		/// <summary>The mesh's texture coordinate at the point (zero for colliders other than meshes).</summary>
		public Vector2 textureCoord
		{
			get { return m_TextureCoord; }
		}

		/// <summary>The collider that was struck.</summary>
		public Collider collider
		{
			get { return m_Collider; }
		}

		/// <summary>The rigidbody the struck collider belongs to, if any.</summary>
		public Rigidbody rigidbody
		{
			get { return m_Collider == null ? null : m_Collider.attachedRigidbody; }
		}

		/// <summary>The transform of the struck rigidbody, or of the collider when it has none.</summary>
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				if (body != null)
				{
					return body.transform;
				}

				return m_Collider == null ? null : m_Collider.transform;
			}
		}
	}
}
