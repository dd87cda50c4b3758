// Part of the engine stand-in (UnityEngine): Vector2, the engine's 2D vector and point.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 2D vector or point, with the engine's operations. <c>==</c> is approximate, as in the engine: two vectors
	/// are equal when the squared magnitude of their difference is below 1e-10.
	/// </summary>
	[Serializable]
	public struct Vector2
	{
		/// <summary>The tolerance the engine uses for normalising and comparing.</summary>
		public const float kEpsilon = 0.00001f;

		/// <summary>X component.</summary>
		public float x;
		/// <summary>Y component.</summary>
		public float y;

		/// <summary>Creates a vector from two components.</summary>
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>Component by index: 0 = x, 1 = y.</summary>
		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0:
						return x;
					case 1:
						return y;
					default:
						throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0:
						x = value;
						break;
					case 1:
						y = value;
						break;
					default:
						throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
		}

		/// <summary>(0, 0).</summary>
		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}

		/// <summary>(1, 1).</summary>
		public static Vector2 one
		{
			get { return new Vector2(1f, 1f); }
		}

		/// <summary>(0, 1).</summary>
		public static Vector2 up
		{
			get { return new Vector2(0f, 1f); }
		}

		/// <summary>(1, 0).</summary>
		public static Vector2 right
		{
			get { return new Vector2(1f, 0f); }
		}

		/// <summary>This vector with a magnitude of 1, or zero when it is too small to normalise.</summary>
		public Vector2 normalized
		{
			get
			{
				Vector2 v = new Vector2(x, y);
				v.Normalize();
				return v;
			}
		}

		/// <summary>The length of this vector.</summary>
		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		/// <summary>The squared length of this vector.</summary>
		public float sqrMagnitude
		{
			get { return x * x + y * y; }
		}

		/// <summary>Makes this vector have a magnitude of 1 (zero when it is too small).</summary>
		public void Normalize()
		{
			float mag = magnitude;
			if (mag > kEpsilon)
			{
				this = this / mag;
			}
			else
			{
				this = zero;
			}
		}

		/// <summary>Interpolates between a and b by t clamped to 0..1.</summary>
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		/// <summary>Multiplies two vectors component by component.</summary>
		public static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		/// <summary>The squared length of a vector.</summary>
		public static float SqrMagnitude(Vector2 a)
		{
			return a.x * a.x + a.y * a.y;
		}

		/// <summary>The smallest components of two vectors.</summary>
		public static Vector2 Min(Vector2 lhs, Vector2 rhs)
		{
			return new Vector2(Mathf.Min(lhs.x, rhs.x), Mathf.Min(lhs.y, rhs.y));
		}

		/// <summary>The largest components of two vectors.</summary>
		public static Vector2 Max(Vector2 lhs, Vector2 rhs)
		{
			return new Vector2(Mathf.Max(lhs.x, rhs.x), Mathf.Max(lhs.y, rhs.y));
		}

		/// <summary>Adds two vectors.</summary>
		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		/// <summary>Subtracts one vector from another.</summary>
		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		/// <summary>Negates a vector.</summary>
		public static Vector2 operator -(Vector2 a)
		{
			return new Vector2(-a.x, -a.y);
		}

		/// <summary>Multiplies a vector by a number.</summary>
		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		/// <summary>Multiplies a vector by a number.</summary>
		public static Vector2 operator *(float d, Vector2 a)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		/// <summary>Divides a vector by a number.</summary>
		public static Vector2 operator /(Vector2 a, float d)
		{
			return new Vector2(a.x / d, a.y / d);
		}

		/// <summary>True when the vectors are approximately equal (squared distance below 1e-10).</summary>
		public static bool operator ==(Vector2 lhs, Vector2 rhs)
		{
			return SqrMagnitude(lhs - rhs) < kEpsilon * kEpsilon;
		}

		/// <summary>True when the vectors are not approximately equal.</summary>
		public static bool operator !=(Vector2 lhs, Vector2 rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>Drops z.</summary>
		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		/// <summary>Adds a zero z.</summary>
		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		/// <summary>Exact equality of the components.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Vector2))
			{
				return false;
			}
			Vector2 rhs = (Vector2)other;
			return x.Equals(rhs.x) && y.Equals(rhs.y);
		}

		/// <summary>The engine's hash of the components.</summary>
		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		/// <summary>The components with one decimal, as "(1.0, 2.0)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}
}
