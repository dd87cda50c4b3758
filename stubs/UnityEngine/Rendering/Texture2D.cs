// Part of the engine stand-in (UnityEngine): Texture2D — a 2D texture with real pixel storage (set, read
// and sampled as the engine does on its CPU copy).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A 2D texture. Its pixels are kept as its format keeps them; reads honour the wrap mode. Pixel rows
	/// run bottom to top (y = 0 is the bottom row), as in the engine.
	/// </summary>
	public class Texture2D : Texture
	{
		private TextureFormat m_Format;
		private Color[] pixels;

		private Texture2D()
		{
		}

		/// <summary>An RGBA32 texture with mipmaps.</summary>
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false)
		{
		}

		/// <summary>A new texture: its pixels start as the engine's uninitialised grey (205/255 in every channel the format has).</summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			if (width < 0 || height < 0)
			{
				throw new ArgumentException("Texture dimensions must not be negative.");
			}

			m_Format = format;
			Allocate(width, height);
		}

		private void Allocate(int w, int h)
		{
			SetSize(w, h);
			pixels = new Color[w * h];
			Color initial = PixelFormat.Store(new Color(205f / 255f, 205f / 255f, 205f / 255f, 205f / 255f), m_Format);
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = initial;
			}
		}

		// ----- Single pixels -----

		public void SetPixel(int x, int y, Color color)
		{
			if (width == 0 || height == 0)
			{
				return;
			}

			pixels[Index(x, y)] = PixelFormat.Store(color, m_Format);
		}

		public Color GetPixel(int x, int y)
		{
			if (width == 0 || height == 0)
			{
				return new Color(0f, 0f, 0f, 0f);
			}

			return pixels[Index(x, y)];
		}

		/// <summary>Bilinear sample at normalised u, v (texel centres at (i + 0.5) / size), honouring the wrap mode.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			if (width == 0 || height == 0)
			{
				return new Color(0f, 0f, 0f, 0f);
			}

			float x = u * width - 0.5f;
			float y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x);
			int y0 = (int)Math.Floor(y);
			float fx = x - x0;
			float fy = y - y0;
			Color c00 = GetPixel(x0, y0);
			Color c10 = GetPixel(x0 + 1, y0);
			Color c01 = GetPixel(x0, y0 + 1);
			Color c11 = GetPixel(x0 + 1, y0 + 1);
			Color bottom = Color.LerpUnclamped(c00, c10, fx);
			Color top = Color.LerpUnclamped(c01, c11, fx);
			return Color.LerpUnclamped(bottom, top, fy);
		}

		private int Index(int x, int y)
		{
			int wx = Wrap(x, width, wrapMode);
			int wy = Wrap(y, height, wrapMode);
			return wy * width + wx;
		}

		// ----- Blocks of pixels -----

		/// <summary>A block of pixels, row by row from its bottom; the block must lie inside the texture.</summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
			{
				Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}

			return block;
		}

		/// <summary>Sets every pixel, row by row from the bottom.</summary>
		public void SetPixels(Color[] colors)
		{
			if (colors == null)
			{
				throw new ArgumentNullException("colors");
			}

			if (colors.Length < width * height)
			{
				throw new ArgumentException("Array size must be at least width*height");
			}

			for (int i = 0; i < width * height; i++)
			{
				pixels[i] = PixelFormat.Store(colors[i], m_Format);
			}
		}

		private void CheckBlock(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
			{
				throw new ArgumentException(string.Format("Texture2D pixel block ({0}, {1}, {2}, {3}) is out of bounds of a {4}x{5} texture.", x, y, blockWidth, blockHeight, width, height));
			}
		}

		// ----- Upload -----

		/// <summary>Uploads the pixels to the graphics card: nothing to do here, the pixels are already in place.</summary>
		public void Apply()
		{
		}
	}
}
