// Part of the engine stand-in (UnityEngine): ColorUtility, the engine's HTML colour string helpers.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>Converts colours to and from HTML strings ("RRGGBB", "#RGB", "#RRGGBBAA", named colours).</summary>
	public static class ColorUtility
	{
		private static readonly Dictionary<string, Color32> NamedColors = new Dictionary<string, Color32>(StringComparer.OrdinalIgnoreCase)
		{
			{ "red", new Color32(255, 0, 0, 255) },
			{ "cyan", new Color32(0, 255, 255, 255) },
			{ "blue", new Color32(0, 0, 255, 255) },
			{ "darkblue", new Color32(0, 0, 160, 255) },
			{ "lightblue", new Color32(173, 216, 230, 255) },
			{ "purple", new Color32(128, 0, 128, 255) },
			{ "yellow", new Color32(255, 255, 0, 255) },
			{ "lime", new Color32(0, 255, 0, 255) },
			{ "fuchsia", new Color32(255, 0, 255, 255) },
			{ "white", new Color32(255, 255, 255, 255) },
			{ "silver", new Color32(192, 192, 192, 255) },
			{ "grey", new Color32(128, 128, 128, 255) },
			{ "black", new Color32(0, 0, 0, 255) },
			{ "orange", new Color32(255, 165, 0, 255) },
			{ "brown", new Color32(165, 42, 42, 255) },
			{ "maroon", new Color32(128, 0, 0, 255) },
			{ "green", new Color32(0, 128, 0, 255) },
			{ "olive", new Color32(128, 128, 0, 255) },
			{ "navy", new Color32(0, 0, 128, 255) },
			{ "teal", new Color32(0, 128, 128, 255) },
			{ "aqua", new Color32(0, 255, 255, 255) },
			{ "magenta", new Color32(255, 0, 255, 255) }
		};

		/// <summary>The colour as "RRGGBBAA" in upper-case hex.</summary>
		public static string ToHtmlStringRGBA(Color color)
		{
			return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a));
		}

		private static byte ToByte(float component)
		{
			return (byte)Mathf.Clamp(Mathf.RoundToInt(component * 255f), 0, 255);
		}

		private static bool TryParse(string s, out Color32 color)
		{
			color = new Color32(0, 0, 0, 0);
			if (string.IsNullOrEmpty(s))
			{
				return false;
			}
			if (s[0] != '#')
			{
				return NamedColors.TryGetValue(s, out color);
			}
			string hex = s.Substring(1);
			uint value;
			if (hex.Length == 0 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
			{
				return false;
			}
			switch (hex.Length)
			{
				case 3:
					color = new Color32(Nibble(value >> 8), Nibble(value >> 4), Nibble(value), 255);
					return true;
				case 4:
					color = new Color32(Nibble(value >> 12), Nibble(value >> 8), Nibble(value >> 4), Nibble(value));
					return true;
				case 6:
					color = new Color32((byte)(value >> 16), (byte)(value >> 8), (byte)value, 255);
					return true;
				case 8:
					color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
					return true;
				default:
					return false;
			}
		}

		private static byte Nibble(uint value)
		{
			uint n = value & 0xF;
			return (byte)(n * 17);
		}
	}
}
