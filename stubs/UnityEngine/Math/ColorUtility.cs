// Part of the engine stand-in (UnityEngine): ColorUtility, the engine's HTML colour string helpers.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>Converts colours to and from HTML strings ("RRGGBB", "#RGB", "#RRGGBBAA", named colours).</summary>
	public static class ColorUtility
	{
		/// <summary>The colour as "RRGGBBAA" in upper-case hex.</summary>
		public static string ToHtmlStringRGBA(Color color)
		{
			return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a));
		}

		private static byte ToByte(float component)
		{
			return (byte)Mathf.Clamp(Mathf.RoundToInt(component * 255f), 0, 255);
		}
	}
}
