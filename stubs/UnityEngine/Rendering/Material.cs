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

		public Color GetColor(string name)
		{
			return properties.GetColor(Shader.PropertyToID(name));
		}

		public void SetFloat(string name, float value)
		{
			properties.SetFloat(Shader.PropertyToID(name), value);
		}

		public float GetFloat(string name)
		{
			return properties.GetFloat(Shader.PropertyToID(name));
		}

		public void SetVector(string name, Vector4 value)
		{
			properties.SetVector(Shader.PropertyToID(name), value);
		}

		public void SetMatrix(string name, Matrix4x4 value)
		{
			properties.SetMatrix(Shader.PropertyToID(name), value);
		}

		public void SetTexture(string name, Texture value)
		{
			properties.SetTexture(Shader.PropertyToID(name), value);
		}

		public void SetTextureScale(string name, Vector2 value)
		{
			properties.SetTextureScale(Shader.PropertyToID(name), value);
		}
	}
}
