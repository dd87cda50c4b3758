// Part of the engine stand-in (UnityEngine): Mesh — vertices, triangles and per-vertex data (kept as set;
// bounds recalculated from them on request).

namespace UnityEngine
{
	/// <summary>
	/// A mesh: vertex positions with optional texture coordinates and colours, and the triangles
	/// as vertex indices, three a triangle. The arrays are copies both ways, as in the engine.
	/// </summary>
	public sealed class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Vector2[] m_UV = new Vector2[0];
		private Color[] m_Colors = new Color[0];
		private int[] m_Triangles = new int[0];
		private Bounds m_Bounds;

		public Mesh()
		{
		}

		/// <summary>The vertex positions. Setting them recalculates the bounds, as the engine does.</summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_UV.Clone(); }
			set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		/// <summary>The vertex colours as bytes.</summary>
		public Color32[] colors32
		{
			get
			{
				Color32[] result = new Color32[m_Colors.Length];
				for (int i = 0; i < m_Colors.Length; i++)
				{
					result[i] = m_Colors[i];
				}

				return result;
			}
			set
			{
				if (value == null)
				{
					m_Colors = new Color[0];
					return;
				}

				m_Colors = new Color[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					m_Colors[i] = value[i];
				}
			}
		}

		/// <summary>Vertex indices, three a triangle; every index must name a vertex.</summary>
		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set
			{
				int[] t = value ?? new int[0];
				if (t.Length % 3 != 0)
				{
					Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
					return;
				}

				foreach (int index in t)
				{
					if (index < 0 || index >= m_Vertices.Length)
					{
						Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
						return;
					}
				}

				m_Triangles = (int[])t.Clone();
			}
		}

		/// <summary>The box around the vertices (as last recalculated or set).</summary>
		public Bounds bounds
		{
			get { return m_Bounds; }
			set { m_Bounds = value; }
		}

		/// <summary>Sets the bounds to the box around the vertices.</summary>
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds();
				return;
			}

			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			for (int i = 1; i < m_Vertices.Length; i++)
			{
				b.Encapsulate(m_Vertices[i]);
			}

			m_Bounds = b;
		}
	}
}
