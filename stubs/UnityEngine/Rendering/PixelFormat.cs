// Part of the engine stand-in (UnityEngine): what a texture format keeps of a colour.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Stores a colour as a pixel format would: channels the format lacks read back as the engine
	/// gives them (colour 1, alpha 1), 8-bit channels are rounded to 1/255 and clamped, float formats keep
	/// the value.
	/// </summary>
	internal static class PixelFormat
	{
		internal static Color Store(Color c, TextureFormat format)
		{
			switch (format)
			{
				case TextureFormat.Alpha8:
					return new Color(1f, 1f, 1f, Byte(c.a));
				case TextureFormat.RGB24:
				case TextureFormat.RGB565:
				case TextureFormat.DXT1:
					return new Color(Byte(c.r), Byte(c.g), Byte(c.b), 1f);
				case TextureFormat.R8:
				case TextureFormat.R16:
					return new Color(Byte(c.r), 0f, 0f, 1f);
				case TextureFormat.RHalf:
				case TextureFormat.RFloat:
					return new Color(c.r, 0f, 0f, 1f);
				case TextureFormat.RGHalf:
				case TextureFormat.RGFloat:
					return new Color(c.r, c.g, 0f, 1f);
				case TextureFormat.RGBAHalf:
				case TextureFormat.RGBAFloat:
					return c;
				default:
					return new Color(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
			}
		}

		private static float Byte(float v)
		{
			if (v <= 0f)
			{
				return 0f;
			}

			if (v >= 1f)
			{
				return 1f;
			}

			return (float)Math.Round(v * 255f) / 255f;
		}
	}
}
