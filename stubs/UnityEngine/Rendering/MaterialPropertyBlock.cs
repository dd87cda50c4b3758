// Part of the engine stand-in (UnityEngine): MaterialPropertyBlock — per-renderer property values over
// its materials' (kept and returned).
namespace UnityEngine
{
	/// <summary>
	/// Property values a renderer applies over its materials' (see Renderer.SetPropertyBlock).
	/// </summary>
	public sealed class MaterialPropertyBlock
	{
		internal PropertySheet sheet = new PropertySheet();

		public void Clear()
		{
			sheet.Clear();
		}

		public void SetFloat(string name, float value)
		{
			sheet.SetFloat(Shader.PropertyToID(name), value);
		}
	}
}
