// Part of the engine stand-in (UnityEngine): Vector3, the engine's 3D vector and point.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 3D vector or point, with the engine's operations. <c>==</c> is approximate, as in the engine: two vectors
	/// are equal when the squared magnitude of their difference is below 1e-10.
	/// </summary>
	[Serializable]
	public struct Vector3
	{
		/// <summary>The tolerance the engine uses for normalising and comparing.</summary>
		public const float kEpsilon = 0.00001f;

		/// <summary>X component.</summary>
		public float x;
		/// <summary>Y component.</summary>
		public float y;
		/// <summary>Z component.</summary>
		public float z;

		/// <summary>Creates a vector from three components.</summary>
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>Creates a vector with z set to zero.</summary>
		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		/// <summary>Component by index: 0 = x, 1 = y, 2 = z.</summary>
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
					default:
						throw new IndexOutOfRangeException("Invalid Vector3 index!");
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
					default:
						throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		/// <summary>(0, 0, 0).</summary>
		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		/// <summary>(1, 1, 1).</summary>
		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		/// <summary>(0, 0, 1).</summary>
		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		/// <summary>(0, 0, -1).</summary>
		public static Vector3 back
		{
			get { return new Vector3(0f, 0f, -1f); }
		}

		/// <summary>(0, 1, 0).</summary>
		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		/// <summary>(0, -1, 0).</summary>
		public static Vector3 down
		{
			get { return new Vector3(0f, -1f, 0f); }
		}

		/// <summary>(-1, 0, 0).</summary>
		public static Vector3 left
		{
			get { return new Vector3(-1f, 0f, 0f); }
		}

		/// <summary>(1, 0, 0).</summary>
		public static Vector3 right
		{
			get { return new Vector3(1f, 0f, 0f); }
		}

		/// <summary>This vector with a magnitude of 1, or zero when it is too small to normalise.</summary>
		public Vector3 normalized
		{
			get { return Normalize(this); }
		}

		/// <summary>The length of this vector.</summary>
		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		/// <summary>The squared length of this vector.</summary>
		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		/// <summary>Makes this vector have a magnitude of 1 (zero when it is too small).</summary>
		public void Normalize()
		{
			this = Normalize(this);
		}

		/// <summary>Interpolates between a and b by t clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>Interpolates between a and b by t without clamping.</summary>
		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>Interpolates the direction by angle and the magnitude linearly, t clamped to 0..1.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			float aMag = a.magnitude;
			float bMag = b.magnitude;
			if (aMag < kEpsilon || bMag < kEpsilon)
			{
				return LerpUnclamped(a, b, t);
			}
			float lerpedMagnitude = aMag + (bMag - aMag) * t;
			float dot = Dot(a, b) / (aMag * bMag);
			if (dot > 1f - kEpsilon)
			{
				return LerpUnclamped(a, b, t);
			}
			Vector3 aNorm = a / aMag;
			if (dot < -1f + kEpsilon)
			{
				Vector3 axis = OrthoNormalVectorFast(aNorm);
				return RotateAroundAxis(aNorm, axis, Mathf.PI * t) * lerpedMagnitude;
			}
			Vector3 normalAxis = Normalize(Cross(a, b));
			float angle = (float)Math.Acos(dot) * t;
			return RotateAroundAxis(aNorm, normalAxis, angle) * lerpedMagnitude;
		}

		/// <summary>Moves current towards target by at most maxDistanceDelta.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toVector = target - current;
			float dist = toVector.magnitude;
			if (dist <= maxDistanceDelta || dist < float.Epsilon)
			{
				return target;
			}
			return current + toVector / dist * maxDistanceDelta;
		}

		/// <summary>Smoothly moves current towards target over about smoothTime seconds, using the frame's delta time.</summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
		}

		/// <summary>Smoothly moves current towards target with the engine's critically damped spring.</summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Mathf.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = current - target;
			Vector3 originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = ClampMagnitude(change, maxChange);
			target = current - change;
			Vector3 temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			Vector3 output = target + (change + temp) * exp;
			if (Dot(originalTo - current, output - originalTo) > 0f)
			{
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}

		/// <summary>Multiplies two vectors component by component.</summary>
		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		/// <summary>The cross product of two vectors.</summary>
		public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(lhs.y * rhs.z - lhs.z * rhs.y, lhs.z * rhs.x - lhs.x * rhs.z, lhs.x * rhs.y - lhs.y * rhs.x);
		}

		/// <summary>The vector with a magnitude of 1, or zero when it is too small to normalise.</summary>
		public static Vector3 Normalize(Vector3 value)
		{
			float mag = Magnitude(value);
			if (mag > kEpsilon)
			{
				return value / mag;
			}
			return zero;
		}

		/// <summary>The dot product of two vectors.</summary>
		public static float Dot(Vector3 lhs, Vector3 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
		}

		/// <summary>The unsigned angle in degrees between two vectors (0..180).</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			return (float)Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}

		/// <summary>The distance between two points.</summary>
		public static float Distance(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			float dz = a.z - b.z;
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		/// <summary>The vector with its magnitude clamped to maxLength.</summary>
		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
		{
			if (vector.sqrMagnitude > maxLength * maxLength)
			{
				return vector.normalized * maxLength;
			}
			return vector;
		}

		/// <summary>The length of a vector.</summary>
		public static float Magnitude(Vector3 vector)
		{
			return (float)Math.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z);
		}

		/// <summary>The squared length of a vector.</summary>
		public static float SqrMagnitude(Vector3 vector)
		{
			return vector.x * vector.x + vector.y * vector.y + vector.z * vector.z;
		}

		/// <summary>The smallest components of two vectors.</summary>
		public static Vector3 Min(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(Mathf.Min(lhs.x, rhs.x), Mathf.Min(lhs.y, rhs.y), Mathf.Min(lhs.z, rhs.z));
		}

		/// <summary>The largest components of two vectors.</summary>
		public static Vector3 Max(Vector3 lhs, Vector3 rhs)
		{
			return new Vector3(Mathf.Max(lhs.x, rhs.x), Mathf.Max(lhs.y, rhs.y), Mathf.Max(lhs.z, rhs.z));
		}

		/// <summary>Adds two vectors.</summary>
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		/// <summary>Subtracts one vector from another.</summary>
		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>Negates a vector.</summary>
		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		/// <summary>Multiplies a vector by a number.</summary>
		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>Multiplies a vector by a number.</summary>
		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>Divides a vector by a number.</summary>
		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		/// <summary>True when the vectors are approximately equal (squared distance below 1e-10).</summary>
		public static bool operator ==(Vector3 lhs, Vector3 rhs)
		{
			return SqrMagnitude(lhs - rhs) < kEpsilon * kEpsilon;
		}

		/// <summary>True when the vectors are not approximately equal.</summary>
		public static bool operator !=(Vector3 lhs, Vector3 rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>Exact equality of the components.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Vector3))
			{
				return false;
			}
			Vector3 rhs = (Vector3)other;
			return x.Equals(rhs.x) && y.Equals(rhs.y) && z.Equals(rhs.z);
		}

		/// <summary>The engine's hash of the components.</summary>
		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		/// <summary>The components with one decimal, as "(1.0, 2.0, 3.0)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}

		/// <summary>Rotates a unit vector about a unit axis by an angle in radians.</summary>
		internal static Vector3 RotateAroundAxis(Vector3 v, Vector3 axis, float radians)
		{
			float cos = (float)Math.Cos(radians);
			float sin = (float)Math.Sin(radians);
			return v * cos + Cross(axis, v) * sin + axis * (Dot(axis, v) * (1f - cos));
		}

		/// <summary>A unit vector orthogonal to the unit vector n, chosen as the engine chooses it.</summary>
		internal static Vector3 OrthoNormalVectorFast(Vector3 n)
		{
			const float k1OverSqrt2 = 0.7071067811865475244008443621048490f;
			if (Math.Abs(n.z) > k1OverSqrt2)
			{
				float k = 1f / (float)Math.Sqrt(n.y * n.y + n.z * n.z);
				return new Vector3(0f, -n.z * k, n.y * k);
			}
			else
			{
				float k = 1f / (float)Math.Sqrt(n.x * n.x + n.y * n.y);
				return new Vector3(-n.y * k, n.x * k, 0f);
			}
		}
	}
}
