// Part of the engine stand-in (UnityEngine): MeshFilter — holds the mesh a MeshRenderer draws.
namespace UnityEngine
{
	/// <summary>
	/// Holds an object's mesh (its shared mesh).
	/// </summary>
	public sealed class MeshFilter : Component
	{
		[SerializeField] private Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}
	}
}
