// Part of the engine stand-in (UnityEngine): Material — a shader and the property values and keywords
// set on it (kept and returned; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A material: its shader, property values, keywords and render queue. A property counts as present
	/// when it was set on the material.
	/// </summary>
	public class Material : Object
	{
		private Shader m_Shader;
		private PropertySheet properties = new PropertySheet();
		private List<string> keywords = new List<string>();
		private int m_CustomRenderQueue = -1;

		private Material()
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = "";
		}

		/// <summary>A copy of the source material: its shader, values, keywords and queue.</summary>
		public Material(Material source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			m_Shader = source.m_Shader;
			properties.CopyFrom(source.properties);
			keywords.AddRange(source.keywords);
			m_CustomRenderQueue = source.m_CustomRenderQueue;
			name = source.name;
		}

		public Shader shader
		{
			get { return m_Shader; }
			set { m_Shader = value; }
		}

		/// <summary>The queue set on the material, or else the engine's default (2000).</summary>
		public int renderQueue
		{
			get
			{
				if (m_CustomRenderQueue >= 0)
				{
					return m_CustomRenderQueue;
				}

				return 2000;
			}
			set { m_CustomRenderQueue = value; }
		}

		/// <summary>The "_Color" property.</summary>
		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public bool HasProperty(string propertyName)
		{
			return HasProperty(Shader.PropertyToID(propertyName));
		}

		public bool HasProperty(int nameID)
		{
			return properties.Has(nameID);
		}

		// ----- Keywords -----

		public void EnableKeyword(string keyword)
		{
			if (!keywords.Contains(keyword))
			{
				keywords.Add(keyword);
			}
		}

		/// <summary>Makes the pass current for drawing by hand: nothing is drawn; true as the pass exists.</summary>
		public bool SetPass(int pass)
		{
			return pass >= 0;
		}

		// ----- Values -----

		public void SetColor(string name, Color value)
		{
			properties.SetColor(Shader.PropertyToID(name), value);
		}

		public void SetColor(int nameID, Color value)
		{
			properties.SetColor(nameID, value);
		}

		public Color GetColor(string name)
		{
			return properties.GetColor(Shader.PropertyToID(name));
		}

		public Color GetColor(int nameID)
		{
			return properties.GetColor(nameID);
		}

		public void SetFloat(string name, float value)
		{
			properties.SetFloat(Shader.PropertyToID(name), value);
		}

		public void SetFloat(int nameID, float value)
		{
			properties.SetFloat(nameID, value);
		}

		public float GetFloat(string name)
		{
			return properties.GetFloat(Shader.PropertyToID(name));
		}

		public float GetFloat(int nameID)
		{
			return properties.GetFloat(nameID);
		}

		public void SetInt(string name, int value)
		{
			properties.SetFloat(Shader.PropertyToID(name), value);
		}

		public void SetInt(int nameID, int value)
		{
			properties.SetFloat(nameID, value);
		}

		public int GetInt(string name)
		{
			return (int)properties.GetFloat(Shader.PropertyToID(name));
		}

		public int GetInt(int nameID)
		{
			return (int)properties.GetFloat(nameID);
		}

		public void SetVector(string name, Vector4 value)
		{
			properties.SetVector(Shader.PropertyToID(name), value);
		}

		public void SetVector(int nameID, Vector4 value)
		{
			properties.SetVector(nameID, value);
		}

		public Vector4 GetVector(string name)
		{
			return properties.GetVector(Shader.PropertyToID(name));
		}

		public Vector4 GetVector(int nameID)
		{
			return properties.GetVector(nameID);
		}

		public void SetMatrix(string name, Matrix4x4 value)
		{
			properties.SetMatrix(Shader.PropertyToID(name), value);
		}

		public void SetMatrix(int nameID, Matrix4x4 value)
		{
			properties.SetMatrix(nameID, value);
		}

		public Matrix4x4 GetMatrix(string name)
		{
			return properties.GetMatrix(Shader.PropertyToID(name));
		}

		public Matrix4x4 GetMatrix(int nameID)
		{
			return properties.GetMatrix(nameID);
		}

		public void SetTexture(string name, Texture value)
		{
			properties.SetTexture(Shader.PropertyToID(name), value);
		}

		public void SetTexture(int nameID, Texture value)
		{
			properties.SetTexture(nameID, value);
		}

		public Texture GetTexture(string name)
		{
			return properties.GetTexture(Shader.PropertyToID(name));
		}

		public Texture GetTexture(int nameID)
		{
			return properties.GetTexture(nameID);
		}

		public void SetTextureScale(string name, Vector2 value)
		{
			properties.SetTextureScale(Shader.PropertyToID(name), value);
		}

		public void SetTextureScale(int nameID, Vector2 value)
		{
			properties.SetTextureScale(nameID, value);
		}

		public Vector2 GetTextureScale(string name)
		{
			return properties.GetTextureScale(Shader.PropertyToID(name));
		}

		public Vector2 GetTextureScale(int nameID)
		{
			return properties.GetTextureScale(nameID);
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			properties.SetTextureOffset(Shader.PropertyToID(name), value);
		}

		public void SetTextureOffset(int nameID, Vector2 value)
		{
			properties.SetTextureOffset(nameID, value);
		}

		public Vector2 GetTextureOffset(string name)
		{
			return properties.GetTextureOffset(Shader.PropertyToID(name));
		}

		public Vector2 GetTextureOffset(int nameID)
		{
			return properties.GetTextureOffset(nameID);
		}
	}
}
