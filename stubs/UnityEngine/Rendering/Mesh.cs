// PLACEHOLDER (owner: render)
// Part of the engine stand-in (UnityEngine): Mesh, only what the physics stand-in's mesh collider reads.
namespace UnityEngine
{
	/// <summary>
	/// A mesh: vertices, triangles (three vertex indices each) and texture coordinates.
	/// </summary>
	public sealed class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private int[] m_Triangles = new int[0];
		private Vector2[] m_UV = new Vector2[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_UV.Clone(); }
			set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}
	}
}
