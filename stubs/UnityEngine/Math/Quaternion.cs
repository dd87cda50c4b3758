// Part of the engine stand-in (UnityEngine): Quaternion, the engine's rotation type.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A rotation, with the engine's conventions: Euler angles in degrees applied Z, then X, then Y (so
	/// <c>Euler(x, y, z) = AngleAxis(y, up) * AngleAxis(x, right) * AngleAxis(z, forward)</c>), angles read back in
	/// 0..360, and <c>==</c> true when the dot product exceeds 0.999999.
	/// </summary>
	[Serializable]
	public struct Quaternion
	{
		/// <summary>X component (not an angle).</summary>
		public float x;
		/// <summary>Y component (not an angle).</summary>
		public float y;
		/// <summary>Z component (not an angle).</summary>
		public float z;
		/// <summary>W component (not an angle).</summary>
		public float w;

		/// <summary>Creates a quaternion from its four components.</summary>
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>No rotation.</summary>
		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		/// <summary>The rotation as Euler angles in degrees (Z, then X, then Y), each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get { return MakePositive(ToEulerRad(this) * Mathf.Rad2Deg); }
			set { this = FromEulerRad(value * Mathf.Deg2Rad); }
		}

		/// <summary>The quaternion scaled to a magnitude of 1, or identity when it is too small.</summary>
		public static Quaternion Normalize(Quaternion q)
		{
			float mag = (float)Math.Sqrt(Dot(q, q));
			if (mag < Mathf.Epsilon)
			{
				return identity;
			}
			return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
		}

		/// <summary>The rotation by z degrees about z, then x degrees about x, then y degrees about y.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return FromEulerRad(new Vector3(x, y, z) * Mathf.Deg2Rad);
		}

		/// <summary>The rotation by euler.z degrees about z, then euler.x about x, then euler.y about y.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return FromEulerRad(euler * Mathf.Deg2Rad);
		}

		/// <summary>The rotation of angle degrees about axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float mag = axis.magnitude;
			if (mag > 0.000001f)
			{
				float halfAngle = angle * Mathf.Deg2Rad * 0.5f;
				float s = (float)Math.Sin(halfAngle) / mag;
				return new Quaternion(s * axis.x, s * axis.y, s * axis.z, (float)Math.Cos(halfAngle));
			}
			return identity;
		}

		/// <summary>The rotation whose forward is forward and whose up is as close to Vector3.up as it can be.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>The rotation whose forward is forward and whose up is as close to upwards as it can be.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			float[,] m;
			if (LookRotationToMatrix(forward, upwards, out m))
			{
				return MatrixToQuaternion(m);
			}
			float mag = forward.magnitude;
			if (mag > Vector3.kEpsilon)
			{
				return MatrixToQuaternion(FromToMatrix(Vector3.forward, forward / mag));
			}
			return identity;
		}

		/// <summary>The rotation that turns fromDirection onto toDirection.</summary>
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			float fromMag = fromDirection.magnitude;
			float toMag = toDirection.magnitude;
			if (fromMag < Vector3.kEpsilon || toMag < Vector3.kEpsilon)
			{
				return identity;
			}
			return MatrixToQuaternion(FromToMatrix(fromDirection / fromMag, toDirection / toMag));
		}

		/// <summary>The dot product of two rotations.</summary>
		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>The angle in degrees between two rotations.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Dot(a, b);
			return (float)Math.Acos(Math.Min(Math.Abs(dot), 1f)) * 2f * Mathf.Rad2Deg;
		}

		/// <summary>The inverse of a (unit) rotation: its conjugate, as in the engine.</summary>
		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		/// <summary>Interpolates linearly between two rotations by t clamped to 0..1 and normalises.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return LerpUnclamped(a, b, Mathf.Clamp01(t));
		}

		/// <summary>Interpolates linearly between two rotations by t and normalises.</summary>
		public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			Quaternion result;
			if (Dot(a, b) < 0f)
			{
				result = new Quaternion(a.x + t * (-b.x - a.x), a.y + t * (-b.y - a.y), a.z + t * (-b.z - a.z), a.w + t * (-b.w - a.w));
			}
			else
			{
				result = new Quaternion(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z), a.w + t * (b.w - a.w));
			}
			return Normalize(result);
		}

		/// <summary>Interpolates spherically between two rotations by t clamped to 0..1.</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return SlerpUnclamped(a, b, Mathf.Clamp01(t));
		}

		/// <summary>Interpolates spherically between two rotations by t.</summary>
		public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			float dot = Dot(a, b);
			Quaternion target = b;
			if (dot < 0f)
			{
				dot = -dot;
				target = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			if (dot < 0.95f)
			{
				float angle = (float)Math.Acos(dot);
				float sinDiv = 1f / (float)Math.Sin(angle);
				float sinAt = (float)Math.Sin(angle * t);
				float sinAomt = (float)Math.Sin(angle * (1f - t));
				return new Quaternion(
					(a.x * sinAomt + target.x * sinAt) * sinDiv,
					(a.y * sinAomt + target.y * sinAt) * sinDiv,
					(a.z * sinAomt + target.z * sinAt) * sinDiv,
					(a.w * sinAomt + target.w * sinAt) * sinDiv);
			}
			return LerpUnclamped(a, target, t);
		}

		/// <summary>Rotates from towards to by at most maxDegreesDelta degrees.</summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle == 0f)
			{
				return to;
			}
			float t = Math.Min(1f, maxDegreesDelta / angle);
			return SlerpUnclamped(from, to, t);
		}

		/// <summary>The rotation rhs followed by the rotation lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		/// <summary>Rotates a point.</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f;
			float y2 = rotation.y * 2f;
			float z2 = rotation.z * 2f;
			float xx = rotation.x * x2;
			float yy = rotation.y * y2;
			float zz = rotation.z * z2;
			float xy = rotation.x * y2;
			float xz = rotation.x * z2;
			float yz = rotation.y * z2;
			float wx = rotation.w * x2;
			float wy = rotation.w * y2;
			float wz = rotation.w * z2;
			Vector3 res;
			res.x = (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
			res.y = (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z;
			res.z = (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z;
			return res;
		}

		/// <summary>Exact equality of the components.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Quaternion))
			{
				return false;
			}
			Quaternion rhs = (Quaternion)other;
			return x.Equals(rhs.x) && y.Equals(rhs.y) && z.Equals(rhs.z) && w.Equals(rhs.w);
		}

		/// <summary>The engine's hash of the components.</summary>
		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		/// <summary>The components with one decimal, as "(0.0, 0.0, 0.0, 1.0)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}

		/// <summary>The rotation matrix [row, column] of a quaternion (column vectors: v' = M v).</summary>
		internal static float[,] ToMatrix(Quaternion q)
		{
			float x2 = q.x * 2f;
			float y2 = q.y * 2f;
			float z2 = q.z * 2f;
			float xx = q.x * x2;
			float yy = q.y * y2;
			float zz = q.z * z2;
			float xy = q.x * y2;
			float xz = q.x * z2;
			float yz = q.y * z2;
			float wx = q.w * x2;
			float wy = q.w * y2;
			float wz = q.w * z2;
			float[,] m = new float[3, 3];
			m[0, 0] = 1f - (yy + zz);
			m[0, 1] = xy - wz;
			m[0, 2] = xz + wy;
			m[1, 0] = xy + wz;
			m[1, 1] = 1f - (xx + zz);
			m[1, 2] = yz - wx;
			m[2, 0] = xz - wy;
			m[2, 1] = yz + wx;
			m[2, 2] = 1f - (xx + yy);
			return m;
		}

		private static Quaternion FromEulerRad(Vector3 euler)
		{
			float cX = (float)Math.Cos(euler.x * 0.5f);
			float sX = (float)Math.Sin(euler.x * 0.5f);
			float cY = (float)Math.Cos(euler.y * 0.5f);
			float sY = (float)Math.Sin(euler.y * 0.5f);
			float cZ = (float)Math.Cos(euler.z * 0.5f);
			float sZ = (float)Math.Sin(euler.z * 0.5f);
			Quaternion qX = new Quaternion(sX, 0f, 0f, cX);
			Quaternion qY = new Quaternion(0f, sY, 0f, cY);
			Quaternion qZ = new Quaternion(0f, 0f, sZ, cZ);
			return (qY * qX) * qZ;
		}

		private static Vector3 ToEulerRad(Quaternion q)
		{
			float[,] m = ToMatrix(q);
			Vector3 v;
			if (m[1, 2] < 0.999f)
			{
				if (m[1, 2] > -0.999f)
				{
					v.x = (float)Math.Asin(-m[1, 2]);
					v.y = (float)Math.Atan2(m[0, 2], m[2, 2]);
					v.z = (float)Math.Atan2(m[1, 0], m[1, 1]);
				}
				else
				{
					v.x = Mathf.PI * 0.5f;
					v.y = (float)Math.Atan2(m[0, 1], m[0, 0]);
					v.z = 0f;
				}
			}
			else
			{
				v.x = -Mathf.PI * 0.5f;
				v.y = (float)Math.Atan2(-m[0, 1], m[0, 0]);
				v.z = 0f;
			}
			return v;
		}

		private static Vector3 MakePositive(Vector3 euler)
		{
			const float negativeFlip = -0.0001f * Mathf.Rad2Deg;
			const float positiveFlip = 360f + negativeFlip;
			for (int i = 0; i < 3; i++)
			{
				if (euler[i] < negativeFlip)
				{
					euler[i] += 360f;
				}
				else if (euler[i] > positiveFlip)
				{
					euler[i] -= 360f;
				}
			}
			return euler;
		}

		private static bool LookRotationToMatrix(Vector3 viewVec, Vector3 upVec, out float[,] m)
		{
			m = null;
			Vector3 z = viewVec;
			float mag = z.magnitude;
			if (mag < Vector3.kEpsilon)
			{
				return false;
			}
			z /= mag;
			Vector3 x = Vector3.Cross(upVec, z);
			mag = x.magnitude;
			if (mag < Vector3.kEpsilon)
			{
				return false;
			}
			x /= mag;
			Vector3 y = Vector3.Cross(z, x);
			if (Math.Abs(y.sqrMagnitude - 1f) > 0.000001f)
			{
				return false;
			}
			m = new float[3, 3];
			for (int row = 0; row < 3; row++)
			{
				m[row, 0] = x[row];
				m[row, 1] = y[row];
				m[row, 2] = z[row];
			}
			return true;
		}

		/// <summary>The rotation matrix turning the unit vector from onto the unit vector to (Möller and Hughes).</summary>
		private static float[,] FromToMatrix(Vector3 from, Vector3 to)
		{
			float[,] m = new float[3, 3];
			Vector3 v = Vector3.Cross(from, to);
			float e = Vector3.Dot(from, to);
			float f = e < 0f ? -e : e;
			if (f > 1f - 0.000001f)
			{
				Vector3 x = new Vector3(Math.Abs(from.x), Math.Abs(from.y), Math.Abs(from.z));
				if (x.x < x.y)
				{
					if (x.x < x.z)
					{
						x = new Vector3(1f, 0f, 0f);
					}
					else
					{
						x = new Vector3(0f, 0f, 1f);
					}
				}
				else
				{
					if (x.y < x.z)
					{
						x = new Vector3(0f, 1f, 0f);
					}
					else
					{
						x = new Vector3(0f, 0f, 1f);
					}
				}
				Vector3 u = x - from;
				Vector3 w = x - to;
				float c1 = 2f / Vector3.Dot(u, u);
				float c2 = 2f / Vector3.Dot(w, w);
				float c3 = c1 * c2 * Vector3.Dot(u, w);
				for (int i = 0; i < 3; i++)
				{
					for (int j = 0; j < 3; j++)
					{
						m[i, j] = -c1 * u[i] * u[j] - c2 * w[i] * w[j] + c3 * w[i] * u[j];
					}
					m[i, i] += 1f;
				}
			}
			else
			{
				float h = 1f / (1f + e);
				float hvx = h * v.x;
				float hvz = h * v.z;
				float hvxy = hvx * v.y;
				float hvxz = hvx * v.z;
				float hvyz = hvz * v.y;
				m[0, 0] = e + hvx * v.x;
				m[0, 1] = hvxy - v.z;
				m[0, 2] = hvxz + v.y;
				m[1, 0] = hvxy + v.z;
				m[1, 1] = e + h * v.y * v.y;
				m[1, 2] = hvyz - v.x;
				m[2, 0] = hvxz - v.y;
				m[2, 1] = hvyz + v.x;
				m[2, 2] = e + hvz * v.z;
			}
			return m;
		}

		/// <summary>The quaternion of a rotation matrix [row, column], normalised.</summary>
		internal static Quaternion MatrixToQuaternion(float[,] m)
		{
			Quaternion q;
			float trace = m[0, 0] + m[1, 1] + m[2, 2];
			if (trace > 0f)
			{
				float root = (float)Math.Sqrt(trace + 1f);
				q.w = 0.5f * root;
				root = 0.5f / root;
				q.x = (m[2, 1] - m[1, 2]) * root;
				q.y = (m[0, 2] - m[2, 0]) * root;
				q.z = (m[1, 0] - m[0, 1]) * root;
			}
			else
			{
				int[] next = { 1, 2, 0 };
				int i = 0;
				if (m[1, 1] > m[0, 0])
				{
					i = 1;
				}
				if (m[2, 2] > m[i, i])
				{
					i = 2;
				}
				int j = next[i];
				int k = next[j];
				float root = (float)Math.Sqrt(m[i, i] - m[j, j] - m[k, k] + 1f);
				float[] xyz = new float[3];
				xyz[i] = 0.5f * root;
				root = 0.5f / root;
				q.w = (m[k, j] - m[j, k]) * root;
				xyz[j] = (m[j, i] + m[i, j]) * root;
				xyz[k] = (m[k, i] + m[i, k]) * root;
				q.x = xyz[0];
				q.y = xyz[1];
				q.z = xyz[2];
			}
			return Normalize(q);
		}
	}
}
