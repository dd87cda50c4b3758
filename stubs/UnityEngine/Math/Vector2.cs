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

		/// <summary>(0, -1).</summary>
		public static Vector2 down
		{
			get { return new Vector2(0f, -1f); }
		}

		/// <summary>(-1, 0).</summary>
		public static Vector2 left
		{
			get { return new Vector2(-1f, 0f); }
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

		/// <summary>Sets both components.</summary>
		public void Set(float newX, float newY)
		{
			x = newX;
			y = newY;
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

		/// <summary>Multiplies this vector by another component by component.</summary>
		public void Scale(Vector2 scale)
		{
			x *= scale.x;
			y *= scale.y;
		}

		/// <summary>Interpolates between a and b by t clamped to 0..1.</summary>
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		/// <summary>Interpolates between a and b by t without clamping.</summary>
		public static Vector2 LerpUnclamped(Vector2 a, Vector2 b, float t)
		{
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		/// <summary>Moves current towards target by at most maxDistanceDelta.</summary>
		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 toVector = target - current;
			float dist = toVector.magnitude;
			if (dist <= maxDistanceDelta || dist == 0f)
			{
				return target;
			}
			return current + toVector / dist * maxDistanceDelta;
		}

		/// <summary>Smoothly moves current towards target over about smoothTime seconds, using the frame's delta time.</summary>
		public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
		}

		/// <summary>Smoothly moves current towards target, at most maxSpeed, using the frame's delta time.</summary>
		public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime, float maxSpeed)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}

		/// <summary>Smoothly moves current towards target with the engine's critically damped spring.</summary>
		public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Mathf.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector2 change = current - target;
			Vector2 originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = ClampMagnitude(change, maxChange);
			target = current - change;
			Vector2 temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			Vector2 output = target + (change + temp) * exp;
			if (Dot(originalTo - current, output - originalTo) > 0f)
			{
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}

		/// <summary>Multiplies two vectors component by component.</summary>
		public static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		/// <summary>Reflects a direction off the line defined by a normal.</summary>
		public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal)
		{
			return -2f * Dot(inNormal, inDirection) * inNormal + inDirection;
		}

		/// <summary>The dot product of two vectors.</summary>
		public static float Dot(Vector2 lhs, Vector2 rhs)
		{
			return lhs.x * rhs.x + lhs.y * rhs.y;
		}

		/// <summary>The unsigned angle in degrees between two vectors (0..180).</summary>
		public static float Angle(Vector2 from, Vector2 to)
		{
			return (float)Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}

		/// <summary>The distance between two points.</summary>
		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>The vector with its magnitude clamped to maxLength.</summary>
		public static Vector2 ClampMagnitude(Vector2 vector, float maxLength)
		{
			if (vector.sqrMagnitude > maxLength * maxLength)
			{
				return vector.normalized * maxLength;
			}
			return vector;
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
