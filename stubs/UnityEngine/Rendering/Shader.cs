// Part of the engine stand-in (UnityEngine): Shader — a named shader with the properties it declares,
// property ids, and the global shader property table.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A shader: its name, the properties it declares and its render queue. The global property values
	/// (SetGlobal*/GetGlobal*) are kept in one table.
	/// </summary>
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.Ordinal);
		private static readonly Dictionary<string, Shader> registered = new Dictionary<string, Shader>(StringComparer.Ordinal);
		private static PropertySheet globals = new PropertySheet();

		[NonSerialized] private readonly HashSet<int> declared = new HashSet<int>();
		private int queue = 2000;

		private Shader()
		{
		}

		internal static void Reset()
		{
			registered.Clear();
			globals = new PropertySheet();
		}

		/// <summary>Whether the shader declares the property.</summary>
		internal bool Declares(int nameID)
		{
			return declared.Contains(nameID);
		}

		public int renderQueue
		{
			get { return queue; }
		}

		/// <summary>The registered shader of that name, or null.</summary>
		public static Shader Find(string name)
		{
			Shader shader;
			return name != null && registered.TryGetValue(name, out shader) && shader != null ? shader : null;
		}

		/// <summary>The id of a property name: the same for the same name for the whole run.</summary>
		public static int PropertyToID(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			lock (ids)
			{
				int id;
				if (!ids.TryGetValue(name, out id))
				{
					id = ids.Count;
					ids[name] = id;
				}

				return id;
			}
		}

		// ----- Global properties -----

		public static void SetGlobalFloat(string name, float value)
		{
			globals.SetFloat(PropertyToID(name), value);
		}

		public static void SetGlobalFloat(int nameID, float value)
		{
			globals.SetFloat(nameID, value);
		}

		public static float GetGlobalFloat(string name)
		{
			return globals.GetFloat(PropertyToID(name));
		}

		public static float GetGlobalFloat(int nameID)
		{
			return globals.GetFloat(nameID);
		}

		public static void SetGlobalInt(string name, int value)
		{
			globals.SetFloat(PropertyToID(name), value);
		}

		public static void SetGlobalInt(int nameID, int value)
		{
			globals.SetFloat(nameID, value);
		}

		public static int GetGlobalInt(string name)
		{
			return (int)globals.GetFloat(PropertyToID(name));
		}

		public static int GetGlobalInt(int nameID)
		{
			return (int)globals.GetFloat(nameID);
		}

		public static void SetGlobalColor(string name, Color value)
		{
			globals.SetColor(PropertyToID(name), value);
		}

		public static void SetGlobalColor(int nameID, Color value)
		{
			globals.SetColor(nameID, value);
		}

		public static Color GetGlobalColor(string name)
		{
			return globals.GetColor(PropertyToID(name));
		}

		public static Color GetGlobalColor(int nameID)
		{
			return globals.GetColor(nameID);
		}

		public static void SetGlobalVector(string name, Vector4 value)
		{
			globals.SetVector(PropertyToID(name), value);
		}

		public static void SetGlobalVector(int nameID, Vector4 value)
		{
			globals.SetVector(nameID, value);
		}

		public static Vector4 GetGlobalVector(string name)
		{
			return globals.GetVector(PropertyToID(name));
		}

		public static Vector4 GetGlobalVector(int nameID)
		{
			return globals.GetVector(nameID);
		}

		public static void SetGlobalMatrix(string name, Matrix4x4 value)
		{
			globals.SetMatrix(PropertyToID(name), value);
		}

		public static void SetGlobalMatrix(int nameID, Matrix4x4 value)
		{
			globals.SetMatrix(nameID, value);
		}

		public static Matrix4x4 GetGlobalMatrix(string name)
		{
			return globals.GetMatrix(PropertyToID(name));
		}

		public static Matrix4x4 GetGlobalMatrix(int nameID)
		{
			return globals.GetMatrix(nameID);
		}

		public static void SetGlobalTexture(string name, Texture value)
		{
			globals.SetTexture(PropertyToID(name), value);
		}

		public static void SetGlobalTexture(int nameID, Texture value)
		{
			globals.SetTexture(nameID, value);
		}

		public static Texture GetGlobalTexture(string name)
		{
			return globals.GetTexture(PropertyToID(name));
		}

		public static Texture GetGlobalTexture(int nameID)
		{
			return globals.GetTexture(nameID);
		}
	}
}
