// Part of the engine stand-in (UnityEngine): Shader — property ids, and the global shader properties
// (nothing draws, so they are not kept).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A shader's statics: property ids, and the global property setters (SetGlobal*), which keep nothing.
	/// </summary>
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.Ordinal);

		private Shader()
		{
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
		}

		public static void SetGlobalInt(string name, int value)
		{
		}

		public static void SetGlobalColor(string name, Color value)
		{
		}

		public static void SetGlobalVector(string name, Vector4 value)
		{
		}

		public static void SetGlobalMatrix(string name, Matrix4x4 value)
		{
		}

		public static void SetGlobalTexture(string name, Texture value)
		{
		}
	}
}
