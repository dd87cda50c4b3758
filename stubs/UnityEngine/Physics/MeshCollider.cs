// Part of the engine stand-in (UnityEngine): MeshCollider, a collider shaped by a mesh. Its bounds are the
// mesh's; rays also find the mesh's triangle (index, barycentric weights, texture coordinate).
namespace UnityEngine
{
	/// <summary>
	/// A mesh collider. Without a mesh (or with an empty one) it has no shape and is never hit. Moving bodies and
	/// overlaps test its bounds; a ray against a non-convex mesh collider is tested against the mesh's triangles
	/// (front faces only, the engine's default), so it reports the triangle the game reads colours and surfaces
	/// from.
	/// </summary>
	public class MeshCollider : Collider
	{
		[SerializeField] private Mesh m_Mesh;
		[SerializeField] private bool m_Convex;

		/// <summary>The mesh that shapes the collider.</summary>
		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		/// <summary>A convex collider is tested as its bounds only.</summary>
		public bool convex
		{
			get { return m_Convex; }
			set { m_Convex = value; }
		}

		/// <summary>Whether there is a mesh with vertices to give the collider a shape.</summary>
		internal override bool HasShape
		{
			get { return m_Mesh != null && m_Mesh.vertices.Length > 0; }
		}

		internal override Bounds WorldBounds()
		{
			if (!HasShape)
			{
				return new Bounds(owner.transform.position, Vector3.zero);
			}

			Vector3[] vertices = m_Mesh.vertices;
			Vector3 min = vertices[0];
			Vector3 max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}

			return LocalBoxToWorld((min + max) * 0.5f, (max - min) * 0.5f);
		}

		internal override bool RayTest(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			if (!HasShape)
			{
				return false;
			}

			if (m_Convex)
			{
				return PhysicsShapes.RayShape(this, ray.origin, ray.direction, maxDistance, 0f, out hit);
			}

			// A ray that starts inside the bounds can still strike a triangle of a non-convex mesh.
			RaycastHit boundsHit;
			if (!WorldBounds().Contains(ray.origin) && !PhysicsShapes.RayShape(this, ray.origin, ray.direction, maxDistance, 0f, out boundsHit))
			{
				return false;
			}

			int[] triangles = m_Mesh.triangles;
			return RayTriangles(ray, maxDistance, triangles, out hit);
		}

		/// <summary>The nearest triangle whose front face (clockwise, as the engine winds them) the ray strikes.</summary>
		private bool RayTriangles(Ray ray, float maxDistance, int[] triangles, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Matrix4x4 toWorld = owner.transform.localToWorldMatrix;
			Vector3[] local = m_Mesh.vertices;
			Vector3[] world = new Vector3[local.Length];
			for (int i = 0; i < local.Length; i++)
			{
				world[i] = toWorld.MultiplyPoint3x4(local[i]);
			}

			Vector2[] uv = m_Mesh.uv;
			bool found = false;
			float best = maxDistance;
			for (int t = 0; t + 2 < triangles.Length; t += 3)
			{
				int i0 = triangles[t];
				int i1 = triangles[t + 1];
				int i2 = triangles[t + 2];
				if (i0 < 0 || i1 < 0 || i2 < 0 || i0 >= world.Length || i1 >= world.Length || i2 >= world.Length)
				{
					continue;
				}

				float distance;
				float u;
				float v;
				if (!PhysicsShapes.RayTriangle(ray.origin, ray.direction, world[i0], world[i1], world[i2], out distance, out u, out v) || distance > best)
				{
					continue;
				}

				Vector3 normal = Vector3.Cross(world[i1] - world[i0], world[i2] - world[i0]).normalized;
				if (Vector3.Dot(normal, ray.direction) >= 0f)
				{
					continue;
				}

				best = distance;
				found = true;

				Vector3 barycentric = new Vector3(1f - u - v, u, v);
				Vector2 textureCoord = Vector2.zero;
				if (uv.Length == local.Length)
				{
					textureCoord = uv[i0] * barycentric.x + uv[i1] * barycentric.y + uv[i2] * barycentric.z;
				}

				hit = new RaycastHit(this, ray.GetPoint(distance), normal, distance);
				hit.SetTriangle(t / 3, barycentric, textureCoord);
			}

			return found;
		}
	}
}
