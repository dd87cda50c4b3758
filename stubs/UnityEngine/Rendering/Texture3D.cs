// Part of the engine stand-in (UnityEngine): Texture3D — a volume texture with real pixel storage.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A 3D texture: width x height x depth pixels, stored x fastest, then y, then z, as in the engine.
	/// </summary>
	public sealed class Texture3D : Texture
	{
		private TextureFormat m_Format;
		private Color[] pixels;

		private Texture3D()
		{
		}

		public Texture3D(int width, int height, int depth, TextureFormat format, bool mipmap)
		{
			if (width < 0 || height < 0 || depth < 0)
			{
				throw new ArgumentException("Texture dimensions must not be negative.");
			}

			SetSize(width, height);
			m_Format = format;
			pixels = new Color[width * height * depth];
		}

		/// <summary>Sets every pixel; the array must hold width * height * depth colours.</summary>
		public void SetPixels(Color[] colors)
		{
			if (colors == null)
			{
				throw new ArgumentNullException("colors");
			}

			if (colors.Length != pixels.Length)
			{
				throw new ArgumentException("Array size must match the texture's width * height * depth.");
			}

			for (int i = 0; i < colors.Length; i++)
			{
				pixels[i] = PixelFormat.Store(colors[i], m_Format);
			}
		}

		/// <summary>Uploads the pixels: nothing to do here.</summary>
		public void Apply()
		{
		}
	}
}
