// Part of the engine stand-in (UnityEngine): Texture, the base of every texture, with its sampling settings.
using System;

namespace UnityEngine
{
	/// <summary>How a texture is sampled outside 0..1.</summary>
	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
		Mirror = 2,
		MirrorOnce = 3
	}

	/// <summary>
	/// A texture: its size and how it is sampled.
	/// </summary>
	public class Texture : Object
	{
		private int m_Width;
		private int m_Height;
		private TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;

		protected Texture()
		{
		}

		/// <summary>Width in pixels (only a render texture's can be set).</summary>
		public virtual int width
		{
			get { return m_Width; }
			set { throw new NotSupportedException("The width of this texture can't be set."); }
		}

		/// <summary>Height in pixels (only a render texture's can be set).</summary>
		public virtual int height
		{
			get { return m_Height; }
			set { throw new NotSupportedException("The height of this texture can't be set."); }
		}

		internal void SetSize(int w, int h)
		{
			m_Width = w;
			m_Height = h;
		}

		public TextureWrapMode wrapMode
		{
			get { return m_WrapMode; }
			set { m_WrapMode = value; }
		}

		/// <summary>The texel index for coordinate <paramref name="i"/> along a side of <paramref name="size"/> under the wrap mode.</summary>
		internal static int Wrap(int i, int size, TextureWrapMode mode)
		{
			if (size <= 0)
			{
				return 0;
			}

			switch (mode)
			{
				case TextureWrapMode.Clamp:
					return i < 0 ? 0 : (i >= size ? size - 1 : i);
				case TextureWrapMode.Mirror:
				{
					int period = size * 2;
					int m = ((i % period) + period) % period;
					return m < size ? m : period - 1 - m;
				}
				case TextureWrapMode.MirrorOnce:
				{
					int m = i < 0 ? -i - 1 : i;
					return m >= size ? size - 1 : m;
				}
				default:
					return ((i % size) + size) % size;
			}
		}
	}
}
