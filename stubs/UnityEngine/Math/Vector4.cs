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

		/// <summary>The dot product of two vectors.</summary>
		public static float Dot(Vector4 a, Vector4 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>The squared length of a vector.</summary>
		public static float SqrMagnitude(Vector4 a)
		{
			return Dot(a, a);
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
