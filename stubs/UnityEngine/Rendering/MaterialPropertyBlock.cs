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

		public void SetColor(string name, Color value)
		{
			sheet.SetColor(Shader.PropertyToID(name), value);
		}

		public void SetColor(int nameID, Color value)
		{
			sheet.SetColor(nameID, value);
		}

		public Color GetColor(string name)
		{
			return sheet.GetColor(Shader.PropertyToID(name));
		}

		public Color GetColor(int nameID)
		{
			return sheet.GetColor(nameID);
		}

		public void SetFloat(string name, float value)
		{
			sheet.SetFloat(Shader.PropertyToID(name), value);
		}

		public void SetFloat(int nameID, float value)
		{
			sheet.SetFloat(nameID, value);
		}

		public float GetFloat(string name)
		{
			return sheet.GetFloat(Shader.PropertyToID(name));
		}

		public float GetFloat(int nameID)
		{
			return sheet.GetFloat(nameID);
		}

		public void SetVector(string name, Vector4 value)
		{
			sheet.SetVector(Shader.PropertyToID(name), value);
		}

		public void SetVector(int nameID, Vector4 value)
		{
			sheet.SetVector(nameID, value);
		}

		public Vector4 GetVector(string name)
		{
			return sheet.GetVector(Shader.PropertyToID(name));
		}

		public Vector4 GetVector(int nameID)
		{
			return sheet.GetVector(nameID);
		}

		public void SetMatrix(string name, Matrix4x4 value)
		{
			sheet.SetMatrix(Shader.PropertyToID(name), value);
		}

		public Matrix4x4 GetMatrix(string name)
		{
			return sheet.GetMatrix(Shader.PropertyToID(name));
		}

		public void SetTexture(string name, Texture value)
		{
			sheet.SetTexture(Shader.PropertyToID(name), value);
		}

		public void SetTexture(int nameID, Texture value)
		{
			sheet.SetTexture(nameID, value);
		}

		public Texture GetTexture(string name)
		{
			return sheet.GetTexture(Shader.PropertyToID(name));
		}

		public Texture GetTexture(int nameID)
		{
			return sheet.GetTexture(nameID);
		}
	}
}
