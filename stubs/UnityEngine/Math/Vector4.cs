// Part of the engine stand-in (UnityEngine): Vector4, the engine's four-component vector.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A four-component vector, with the engine's operations. <c>==</c> is approximate, as in the engine: two vectors
	/// are equal when the squared magnitude of their difference is below 1e-10.
	/// </summary>
	[Serializable]
	public struct Vector4
	{
		/// <summary>The tolerance the engine uses for normalising and comparing.</summary>
		public const float kEpsilon = 0.00001f;

		/// <summary>X component.</summary>
		public float x;
		/// <summary>Y component.</summary>
		public float y;
		/// <summary>Z component.</summary>
		public float z;
		/// <summary>W component.</summary>
		public float w;

		/// <summary>Creates a vector from four components.</summary>
		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>Creates a vector with w set to zero.</summary>
		public Vector4(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = 0f;
		}

		/// <summary>Creates a vector with z and w set to zero.</summary>
		public Vector4(float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0f;
			this.w = 0f;
		}

		/// <summary>Component by index: 0 = x, 1 = y, 2 = z, 3 = w.</summary>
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
					case 2:
						return z;
					case 3:
						return w;
					default:
						throw new IndexOutOfRangeException("Invalid Vector4 index!");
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
					case 2:
						z = value;
						break;
					case 3:
						w = value;
						break;
					default:
						throw new IndexOutOfRangeException("Invalid Vector4 index!");
				}
			}
		}

		/// <summary>(0, 0, 0, 0).</summary>
		public static Vector4 zero
		{
			get { return new Vector4(0f, 0f, 0f, 0f); }
		}

		/// <summary>(1, 1, 1, 1).</summary>
		public static Vector4 one
		{
			get { return new Vector4(1f, 1f, 1f, 1f); }
		}

		/// <summary>This vector with a magnitude of 1, or zero when it is too small to normalise.</summary>
		public Vector4 normalized
		{
			get { return Normalize(this); }
		}

		/// <summary>The length of this vector.</summary>
		public float magnitude
		{
			get { return (float)Math.Sqrt(Dot(this, this)); }
		}

		/// <summary>The squared length of this vector.</summary>
		public float sqrMagnitude
		{
			get { return Dot(this, this); }
		}

		/// <summary>Sets all four components.</summary>
		public void Set(float newX, float newY, float newZ, float newW)
		{
			x = newX;
			y = newY;
			z = newZ;
			w = newW;
		}

		/// <summary>Makes this vector have a magnitude of 1 (zero when it is too small).</summary>
		public void Normalize()
		{
			this = Normalize(this);
		}

		/// <summary>Multiplies this vector by another component by component.</summary>
		public void Scale(Vector4 scale)
		{
			x *= scale.x;
			y *= scale.y;
			z *= scale.z;
			w *= scale.w;
		}

		/// <summary>Interpolates between a and b by t clamped to 0..1.</summary>
		public static Vector4 Lerp(Vector4 a, Vector4 b, float t)
		{
			return LerpUnclamped(a, b, Mathf.Clamp01(t));
		}

		/// <summary>Interpolates between a and b by t without clamping.</summary>
		public static Vector4 LerpUnclamped(Vector4 a, Vector4 b, float t)
		{
			return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		}

		/// <summary>Moves current towards target by at most maxDistanceDelta.</summary>
		public static Vector4 MoveTowards(Vector4 current, Vector4 target, float maxDistanceDelta)
		{
			Vector4 toVector = target - current;
			float dist = toVector.magnitude;
			if (dist <= maxDistanceDelta || dist == 0f)
			{
				return target;
			}
			return current + toVector / dist * maxDistanceDelta;
		}

		/// <summary>Multiplies two vectors component by component.</summary>
		public static Vector4 Scale(Vector4 a, Vector4 b)
		{
			return new Vector4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w);
		}

		/// <summary>The vector with a magnitude of 1, or zero when it is too small to normalise.</summary>
		public static Vector4 Normalize(Vector4 a)
		{
			float mag = Magnitude(a);
			if (mag > kEpsilon)
			{
				return a / mag;
			}
			return zero;
		}

		/// <summary>The dot product of two vectors.</summary>
		public static float Dot(Vector4 a, Vector4 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>Projects a vector onto another vector.</summary>
		public static Vector4 Project(Vector4 a, Vector4 b)
		{
			return b * Dot(a, b) / Dot(b, b);
		}

		/// <summary>The distance between two points.</summary>
		public static float Distance(Vector4 a, Vector4 b)
		{
			return Magnitude(a - b);
		}

		/// <summary>The length of a vector.</summary>
		public static float Magnitude(Vector4 a)
		{
			return (float)Math.Sqrt(Dot(a, a));
		}

		/// <summary>The squared length of a vector.</summary>
		public static float SqrMagnitude(Vector4 a)
		{
			return Dot(a, a);
		}

		/// <summary>The smallest components of two vectors.</summary>
		public static Vector4 Min(Vector4 lhs, Vector4 rhs)
		{
			return new Vector4(Mathf.Min(lhs.x, rhs.x), Mathf.Min(lhs.y, rhs.y), Mathf.Min(lhs.z, rhs.z), Mathf.Min(lhs.w, rhs.w));
		}

		/// <summary>The largest components of two vectors.</summary>
		public static Vector4 Max(Vector4 lhs, Vector4 rhs)
		{
			return new Vector4(Mathf.Max(lhs.x, rhs.x), Mathf.Max(lhs.y, rhs.y), Mathf.Max(lhs.z, rhs.z), Mathf.Max(lhs.w, rhs.w));
		}

		/// <summary>Adds two vectors.</summary>
		public static Vector4 operator +(Vector4 a, Vector4 b)
		{
			return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
		}

		/// <summary>Subtracts one vector from another.</summary>
		public static Vector4 operator -(Vector4 a, Vector4 b)
		{
			return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w);
		}

		/// <summary>Negates a vector.</summary>
		public static Vector4 operator -(Vector4 a)
		{
			return new Vector4(-a.x, -a.y, -a.z, -a.w);
		}

		/// <summary>Multiplies a vector by a number.</summary>
		public static Vector4 operator *(Vector4 a, float d)
		{
			return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
		}

		/// <summary>Multiplies a vector by a number.</summary>
		public static Vector4 operator *(float d, Vector4 a)
		{
			return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
		}

		/// <summary>Divides a vector by a number.</summary>
		public static Vector4 operator /(Vector4 a, float d)
		{
			return new Vector4(a.x / d, a.y / d, a.z / d, a.w / d);
		}

		/// <summary>True when the vectors are approximately equal (squared distance below 1e-10).</summary>
		public static bool operator ==(Vector4 lhs, Vector4 rhs)
		{
			return SqrMagnitude(lhs - rhs) < kEpsilon * kEpsilon;
		}

		/// <summary>True when the vectors are not approximately equal.</summary>
		public static bool operator !=(Vector4 lhs, Vector4 rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>Adds a zero w.</summary>
		public static implicit operator Vector4(Vector3 v)
		{
			return new Vector4(v.x, v.y, v.z, 0f);
		}

		/// <summary>Drops w.</summary>
		public static implicit operator Vector3(Vector4 v)
		{
			return new Vector3(v.x, v.y, v.z);
		}

		/// <summary>Adds a zero z and w.</summary>
		public static implicit operator Vector4(Vector2 v)
		{
			return new Vector4(v.x, v.y, 0f, 0f);
		}

		/// <summary>Drops z and w.</summary>
		public static implicit operator Vector2(Vector4 v)
		{
			return new Vector2(v.x, v.y);
		}

		/// <summary>Exact equality of the components.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Vector4))
			{
				return false;
			}
			Vector4 rhs = (Vector4)other;
			return x.Equals(rhs.x) && y.Equals(rhs.y) && z.Equals(rhs.z) && w.Equals(rhs.w);
		}

		/// <summary>The engine's hash of the components.</summary>
		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		/// <summary>The components with one decimal, as "(1.0, 2.0, 3.0, 4.0)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
