// Part of the engine stand-in (UnityEngine): Color32, the engine's RGBA byte colour.
using System;

namespace UnityEngine
{
	/// <summary>An RGBA colour with byte components (0..255), converting to and from <see cref="Color"/>.</summary>
	[Serializable]
	public struct Color32
	{
		/// <summary>Red component.</summary>
		public byte r;
		/// <summary>Green component.</summary>
		public byte g;
		/// <summary>Blue component.</summary>
		public byte b;
		/// <summary>Alpha component.</summary>
		public byte a;

		/// <summary>Creates a colour from four components.</summary>
		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>Each component clamped to 0..1, scaled to 0..255 and rounded.</summary>
		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}

		/// <summary>Each component divided by 255.</summary>
		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		/// <summary>The components, as "RGBA(255, 0, 0, 255)".</summary>
		public override string ToString()
		{
			return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}

		private static byte ToByte(float f)
		{
			return (byte)Mathf.Round(Mathf.Clamp01(f) * 255f);
		}
	}
}
