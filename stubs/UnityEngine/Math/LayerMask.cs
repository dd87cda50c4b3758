// Part of the engine stand-in (UnityEngine): LayerMask, the engine's 32-bit layer mask and the layer-name table.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A bit mask of layers, converting to and from int. The layer names are the engine's built-in ones
	/// ("Default", "TransparentFX", "Ignore Raycast", "Water", "UI") plus any a project sets.
	/// </summary>
	[Serializable]
	public struct LayerMask
	{
		private static readonly string[] LayerNames = CreateLayerNames();

		private int m_Mask;

		/// <summary>The mask as an int.</summary>
		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		/// <summary>The mask as an int.</summary>
		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		/// <summary>A mask from an int.</summary>
		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>The name of a layer (0..31); the empty string for an unnamed or out-of-range layer.</summary>
		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= LayerNames.Length)
			{
				return string.Empty;
			}
			return LayerNames[layer] ?? string.Empty;
		}

		/// <summary>The layer with the given name, or -1.</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			for (int i = 0; i < LayerNames.Length; i++)
			{
				if (LayerNames[i] == layerName)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>The mask with the bits of the named layers set (unknown names are skipped).</summary>
		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null)
			{
				throw new ArgumentNullException("layerNames");
			}
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1)
				{
					mask |= 1 << layer;
				}
			}
			return mask;
		}

		/// <summary>Names a layer (8..31 are the project's own; the built-in ones may be renamed too).</summary>
		internal static void SetLayerName(int layer, string layerName)
		{
			if (layer < 0 || layer >= LayerNames.Length)
			{
				throw new ArgumentOutOfRangeException("layer");
			}
			LayerNames[layer] = layerName ?? string.Empty;
		}

		private static string[] CreateLayerNames()
		{
			string[] names = new string[32];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = string.Empty;
			}
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}
	}
}
