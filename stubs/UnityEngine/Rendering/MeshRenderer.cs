// Part of the engine stand-in (UnityEngine): MeshRenderer — draws the mesh of its object's MeshFilter (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Renders the mesh of the <see cref="MeshFilter"/> on the same object; its bounds are that mesh's.
	/// </summary>
	public class MeshRenderer : Renderer
	{
		internal override bool LocalBounds(out Bounds local)
		{
			MeshFilter filter = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
			Mesh mesh = filter != null ? filter.sharedMesh : null;
			if (mesh == null)
			{
				local = new Bounds();
				return false;
			}

			local = mesh.bounds;
			return true;
		}
	}
}
