// Part of the engine stand-in (UnityEngine): the table of shader property values that materials,
// property blocks and the global shader state keep.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Shader property values by property id (see <see cref="Shader.PropertyToID"/>). Kept in a list of
	/// serializable entries so that Instantiate copies it whole.
	/// </summary>
	[Serializable]
	internal sealed class PropertySheet
	{
		private List<Entry> entries = new List<Entry>();

		/// <summary>
		/// One property's values; a property may hold several kinds at once, as in the engine. A colour
		/// and a vector are one value (r, g, b, a as x, y, z, w).
		/// </summary>
		[Serializable]
		internal sealed class Entry
		{
			internal int id;
			internal bool hasFloat;
			internal float number;
			internal bool hasVector;
			internal Vector4 vector;
			internal bool hasMatrix;
			internal Matrix4x4 matrix;
			internal bool hasTexture;
			internal Texture texture;
			internal Vector2 scale = new Vector2(1f, 1f);
			internal Vector2 offset;
		}

		internal Entry Find(int id)
		{
			for (int i = 0; i < entries.Count; i++)
			{
				if (entries[i].id == id)
				{
					return entries[i];
				}
			}

			return null;
		}

		internal Entry Get(int id)
		{
			Entry e = Find(id);
			if (e == null)
			{
				e = new Entry();
				e.id = id;
				entries.Add(e);
			}

			return e;
		}

		internal bool Has(int id)
		{
			return Find(id) != null;
		}

		internal void Clear()
		{
			entries.Clear();
		}

		/// <summary>Copies every value of <paramref name="other"/> over this sheet's.</summary>
		internal void CopyFrom(PropertySheet other)
		{
			foreach (Entry source in other.entries)
			{
				Entry e = Get(source.id);
				e.hasFloat = source.hasFloat;
				e.number = source.number;
				e.hasVector = source.hasVector;
				e.vector = source.vector;
				e.hasMatrix = source.hasMatrix;
				e.matrix = source.matrix;
				e.hasTexture = source.hasTexture;
				e.texture = source.texture;
				e.scale = source.scale;
				e.offset = source.offset;
			}
		}

		internal void SetColor(int id, Color value)
		{
			SetVector(id, new Vector4(value.r, value.g, value.b, value.a));
		}

		internal Color GetColor(int id)
		{
			Vector4 value = GetVector(id);
			return new Color(value.x, value.y, value.z, value.w);
		}

		internal void SetVector(int id, Vector4 value)
		{
			Entry e = Get(id);
			e.hasVector = true;
			e.vector = value;
		}

		internal Vector4 GetVector(int id)
		{
			Entry e = Find(id);
			return e != null && e.hasVector ? e.vector : new Vector4(0f, 0f, 0f, 0f);
		}

		internal void SetFloat(int id, float value)
		{
			Entry e = Get(id);
			e.hasFloat = true;
			e.number = value;
		}

		internal float GetFloat(int id)
		{
			Entry e = Find(id);
			return e != null && e.hasFloat ? e.number : 0f;
		}

		internal void SetMatrix(int id, Matrix4x4 value)
		{
			Entry e = Get(id);
			e.hasMatrix = true;
			e.matrix = value;
		}

		internal void SetTexture(int id, Texture value)
		{
			Entry e = Get(id);
			e.hasTexture = true;
			e.texture = value;
		}

		internal void SetTextureScale(int id, Vector2 value)
		{
			Get(id).scale = value;
		}
	}
}
