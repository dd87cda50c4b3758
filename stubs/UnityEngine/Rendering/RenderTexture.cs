// Part of the engine stand-in (UnityEngine): RenderTexture — a render target (size, format and state kept;
// nothing is rendered into it) and the active target.

namespace UnityEngine
{
	/// <summary>The pixel format of a render texture (the engine's values).</summary>
	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Shadowmap = 3,
		RGB565 = 4,
		ARGB4444 = 5,
		ARGB1555 = 6,
		Default = 7,
		ARGB2101010 = 8,
		DefaultHDR = 9,
		ARGBFloat = 11,
		RGFloat = 12,
		RGHalf = 13,
		RFloat = 14,
		RHalf = 15,
		R8 = 16
	}

	/// <summary>
	/// A texture cameras and blits render into.
	/// </summary>
	public class RenderTexture : Texture
	{
		private static RenderTexture activeTarget;

		private int m_Depth;
		private RenderTextureFormat m_Format;

		private RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
		{
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			SetSize(width, height);
			m_Depth = depth;
			m_Format = format;
		}

		internal static void Reset()
		{
			activeTarget = null;
		}

		/// <summary>The target drawing by hand goes to (null: the screen).</summary>
		public static RenderTexture active
		{
			get { return activeTarget; }
			set { activeTarget = value; }
		}

		public override int width
		{
			get { return base.width; }
			set { SetSize(value, base.height); }
		}

		public override int height
		{
			get { return base.height; }
			set { SetSize(base.width, value); }
		}

		/// <summary>Bits of the depth buffer (0, 16 or 24).</summary>
		public int depth
		{
			get { return m_Depth; }
			set { m_Depth = value; }
		}

		public RenderTextureFormat format
		{
			get { return m_Format; }
			set { m_Format = value; }
		}

		/// <summary>Makes the texture on the graphics card: here, there is nothing to make.</summary>
		public bool Create()
		{
			return true;
		}

		public void Release()
		{
		}
	}
}
