// Part of the engine stand-in (UnityEngine): SkinnedMeshRenderer — a mesh deformed by bones (mesh and
// bounds kept; nothing is skinned).
namespace UnityEngine
{
	/// <summary>
	/// Renders a mesh deformed by a skeleton. Its bounds are its local bounds carried by its transform.
	/// </summary>
	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] private Mesh m_Mesh;
		[SerializeField] private Bounds m_AABB;
		[SerializeField] private bool m_DirtyAABB = true;

		/// <summary>The box around the skinned mesh in the renderer's space (the mesh's until set).</summary>
		public Bounds localBounds
		{
			get
			{
				if (m_DirtyAABB && m_Mesh != null)
				{
					return m_Mesh.bounds;
				}

				return m_AABB;
			}
			set
			{
				m_AABB = value;
				m_DirtyAABB = false;
			}
		}

		internal override bool LocalBounds(out Bounds local)
		{
			local = localBounds;
			return m_Mesh != null || !m_DirtyAABB;
		}
	}
}
