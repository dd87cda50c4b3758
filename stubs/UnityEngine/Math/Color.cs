// Part of the engine stand-in (UnityEngine): Color, the engine's RGBA float colour.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// An RGBA colour with float components (normally 0..1). <c>==</c> is approximate, as in the engine: it compares
	/// the colours as <see cref="Vector4"/>s.
	/// </summary>
	[Serializable]
	public struct Color
	{
		/// <summary>Red component.</summary>
		public float r;
		/// <summary>Green component.</summary>
		public float g;
		/// <summary>Blue component.</summary>
		public float b;
		/// <summary>Alpha component.</summary>
		public float a;

		/// <summary>Creates a colour from four components.</summary>
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>Creates an opaque colour (alpha 1).</summary>
		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = 1f;
		}

		/// <summary>(1, 0, 0, 1).</summary>
		public static Color red
		{
			get { return new Color(1f, 0f, 0f, 1f); }
		}

		/// <summary>(0, 1, 0, 1).</summary>
		public static Color green
		{
			get { return new Color(0f, 1f, 0f, 1f); }
		}

		/// <summary>(0, 0, 1, 1).</summary>
		public static Color blue
		{
			get { return new Color(0f, 0f, 1f, 1f); }
		}

		/// <summary>(1, 1, 1, 1).</summary>
		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		/// <summary>(0, 0, 0, 1).</summary>
		public static Color black
		{
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		/// <summary>The engine's yellow, (1, 0.92, 0.016, 1).</summary>
		public static Color yellow
		{
			get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); }
		}

		/// <summary>(0, 1, 1, 1).</summary>
		public static Color cyan
		{
			get { return new Color(0f, 1f, 1f, 1f); }
		}

		/// <summary>(0.5, 0.5, 0.5, 1).</summary>
		public static Color grey
		{
			get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
		}

		/// <summary>(0, 0, 0, 0).</summary>
		public static Color clear
		{
			get { return new Color(0f, 0f, 0f, 0f); }
		}

		/// <summary>Interpolates between two colours by t clamped to 0..1.</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			return LerpUnclamped(a, b, Mathf.Clamp01(t));
		}

		/// <summary>Interpolates between two colours by t without clamping.</summary>
		public static Color LerpUnclamped(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		/// <summary>Adds two colours component by component.</summary>
		public static Color operator +(Color a, Color b)
		{
			return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
		}

		/// <summary>Multiplies every component by a number.</summary>
		public static Color operator *(Color a, float b)
		{
			return new Color(a.r * b, a.g * b, a.b * b, a.a * b);
		}

		/// <summary>True when the colours are approximately equal (as Vector4s).</summary>
		public static bool operator ==(Color lhs, Color rhs)
		{
			return (Vector4)lhs == (Vector4)rhs;
		}

		/// <summary>True when the colours are not approximately equal.</summary>
		public static bool operator !=(Color lhs, Color rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>(r, g, b, a) as (x, y, z, w).</summary>
		public static implicit operator Vector4(Color c)
		{
			return new Vector4(c.r, c.g, c.b, c.a);
		}

		/// <summary>Exact equality of the components.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Color))
			{
				return false;
			}
			Color rhs = (Color)other;
			return r.Equals(rhs.r) && g.Equals(rhs.g) && b.Equals(rhs.b) && a.Equals(rhs.a);
		}

		/// <summary>The engine's hash: that of the colour as a Vector4.</summary>
		public override int GetHashCode()
		{
			return ((Vector4)this).GetHashCode();
		}

		/// <summary>The components with three decimals, as "RGBA(1.000, 0.000, 0.000, 1.000)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}
