// Part of the engine stand-in (UnityEngine): MeshFilter — holds the mesh a MeshRenderer draws.
namespace UnityEngine
{
	/// <summary>
	/// Holds an object's mesh. Reading <see cref="mesh"/> gives the filter its own copy of the shared mesh
	/// (once), which then is its shared mesh too, as in the engine.
	/// </summary>
	public sealed class MeshFilter : Component
	{
		[SerializeField] private Mesh m_Mesh;
		[System.NonSerialized] private Mesh instance;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		/// <summary>The filter's own copy of its mesh (made on first read; a new empty mesh if it has none).</summary>
		public Mesh mesh
		{
			get
			{
				if (m_Mesh != null && ReferenceEquals(m_Mesh, instance))
				{
					return m_Mesh;
				}

				Mesh copy = m_Mesh != null ? Mesh.Copy(m_Mesh) : new Mesh();
				instance = copy;
				m_Mesh = copy;
				return copy;
			}
			set
			{
				m_Mesh = value;
				instance = value;
			}
		}
	}
}
