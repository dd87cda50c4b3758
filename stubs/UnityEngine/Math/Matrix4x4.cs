// Part of the engine stand-in (UnityEngine): Matrix4x4, the engine's 4x4 transform matrix.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A 4x4 transform matrix as the engine has it: fields mRowColumn, column vectors (a point p maps to M * p),
	/// the one-index indexer running down the columns.
	/// </summary>
	[Serializable]
	public struct Matrix4x4
	{
		/// <summary>Row 0, column 0.</summary>
		public float m00;
		/// <summary>Row 1, column 0.</summary>
		public float m10;
		/// <summary>Row 2, column 0.</summary>
		public float m20;
		/// <summary>Row 3, column 0.</summary>
		public float m30;
		/// <summary>Row 0, column 1.</summary>
		public float m01;
		/// <summary>Row 1, column 1.</summary>
		public float m11;
		/// <summary>Row 2, column 1.</summary>
		public float m21;
		/// <summary>Row 3, column 1.</summary>
		public float m31;
		/// <summary>Row 0, column 2.</summary>
		public float m02;
		/// <summary>Row 1, column 2.</summary>
		public float m12;
		/// <summary>Row 2, column 2.</summary>
		public float m22;
		/// <summary>Row 3, column 2.</summary>
		public float m32;
		/// <summary>Row 0, column 3.</summary>
		public float m03;
		/// <summary>Row 1, column 3.</summary>
		public float m13;
		/// <summary>Row 2, column 3.</summary>
		public float m23;
		/// <summary>Row 3, column 3.</summary>
		public float m33;

		/// <summary>The element at row, column.</summary>
		public float this[int row, int column]
		{
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}

		/// <summary>The element at index, counting down the columns (0 = m00, 1 = m10, ... 15 = m33).</summary>
		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00;
					case 1: return m10;
					case 2: return m20;
					case 3: return m30;
					case 4: return m01;
					case 5: return m11;
					case 6: return m21;
					case 7: return m31;
					case 8: return m02;
					case 9: return m12;
					case 10: return m22;
					case 11: return m32;
					case 12: return m03;
					case 13: return m13;
					case 14: return m23;
					case 15: return m33;
					default:
						throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break;
					case 1: m10 = value; break;
					case 2: m20 = value; break;
					case 3: m30 = value; break;
					case 4: m01 = value; break;
					case 5: m11 = value; break;
					case 6: m21 = value; break;
					case 7: m31 = value; break;
					case 8: m02 = value; break;
					case 9: m12 = value; break;
					case 10: m22 = value; break;
					case 11: m32 = value; break;
					case 12: m03 = value; break;
					case 13: m13 = value; break;
					case 14: m23 = value; break;
					case 15: m33 = value; break;
					default:
						throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		/// <summary>The matrix with all elements zero.</summary>
		public static Matrix4x4 zero
		{
			get { return new Matrix4x4(); }
		}

		/// <summary>The identity matrix.</summary>
		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		/// <summary>The inverse of this matrix; the zero matrix when it cannot be inverted, as in the engine.</summary>
		public Matrix4x4 inverse
		{
			get { return Inverse(this); }
		}

		/// <summary>The inverse of a matrix; the zero matrix when it cannot be inverted, as in the engine.</summary>
		public static Matrix4x4 Inverse(Matrix4x4 m)
		{
			// Gauss-Jordan elimination with partial pivoting on [m | I].
			double[,] a = new double[4, 8];
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					a[row, col] = m[row, col];
				}
				a[row, 4 + row] = 1.0;
			}
			for (int col = 0; col < 4; col++)
			{
				int pivot = col;
				for (int row = col + 1; row < 4; row++)
				{
					if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
					{
						pivot = row;
					}
				}
				if (a[pivot, col] == 0.0)
				{
					return zero;
				}
				if (pivot != col)
				{
					for (int k = 0; k < 8; k++)
					{
						double t = a[col, k];
						a[col, k] = a[pivot, k];
						a[pivot, k] = t;
					}
				}
				double inv = 1.0 / a[col, col];
				for (int k = 0; k < 8; k++)
				{
					a[col, k] *= inv;
				}
				for (int row = 0; row < 4; row++)
				{
					if (row == col)
					{
						continue;
					}
					double f = a[row, col];
					if (f == 0.0)
					{
						continue;
					}
					for (int k = 0; k < 8; k++)
					{
						a[row, k] -= f * a[col, k];
					}
				}
			}
			Matrix4x4 result = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					result[row, col] = (float)a[row, 4 + col];
				}
			}
			return result;
		}

		/// <summary>A row as a vector.</summary>
		public Vector4 GetRow(int index)
		{
			switch (index)
			{
				case 0: return new Vector4(m00, m01, m02, m03);
				case 1: return new Vector4(m10, m11, m12, m13);
				case 2: return new Vector4(m20, m21, m22, m23);
				case 3: return new Vector4(m30, m31, m32, m33);
				default:
					throw new IndexOutOfRangeException("Invalid row index!");
			}
		}

		/// <summary>Sets a row.</summary>
		public void SetRow(int index, Vector4 row)
		{
			this[index, 0] = row.x;
			this[index, 1] = row.y;
			this[index, 2] = row.z;
			this[index, 3] = row.w;
		}

		/// <summary>Transforms a point, with the perspective divide.</summary>
		public Vector3 MultiplyPoint(Vector3 point)
		{
			Vector3 res;
			res.x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
			res.y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
			res.z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
			float w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
			w = 1f / w;
			res.x *= w;
			res.y *= w;
			res.z *= w;
			return res;
		}

		/// <summary>Transforms a point by the upper 3x4 part (no projection).</summary>
		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			Vector3 res;
			res.x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
			res.y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
			res.z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
			return res;
		}

		/// <summary>Transforms a direction (no translation).</summary>
		public Vector3 MultiplyVector(Vector3 vector)
		{
			Vector3 res;
			res.x = m00 * vector.x + m01 * vector.y + m02 * vector.z;
			res.y = m10 * vector.x + m11 * vector.y + m12 * vector.z;
			res.z = m20 * vector.x + m21 * vector.y + m22 * vector.z;
			return res;
		}

		/// <summary>The translation, rotation and scaling matrix (scale first, then rotate, then translate).</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float[,] r = Quaternion.ToMatrix(q);
			Matrix4x4 m = new Matrix4x4();
			for (int row = 0; row < 3; row++)
			{
				for (int col = 0; col < 3; col++)
				{
					m[row, col] = r[row, col] * s[col];
				}
			}
			m.m03 = pos.x;
			m.m13 = pos.y;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		/// <summary>A scaling matrix.</summary>
		public static Matrix4x4 Scale(Vector3 vector)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = vector.x;
			m.m11 = vector.y;
			m.m22 = vector.z;
			m.m33 = 1f;
			return m;
		}

		/// <summary>A perspective projection matrix (OpenGL convention), fov in degrees.</summary>
		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			float radians = fov * 0.5f * Mathf.Deg2Rad;
			float cotangent = (float)(Math.Cos(radians) / Math.Sin(radians));
			float deltaZ = zNear - zFar;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = cotangent / aspect;
			m.m11 = cotangent;
			m.m22 = (zFar + zNear) / deltaZ;
			m.m23 = 2f * zNear * zFar / deltaZ;
			m.m32 = -1f;
			return m;
		}

		/// <summary>The matrix product lhs * rhs (rhs applied first).</summary>
		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 res = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 4; col++)
				{
					res[row, col] = lhs[row, 0] * rhs[0, col] + lhs[row, 1] * rhs[1, col] + lhs[row, 2] * rhs[2, col] + lhs[row, 3] * rhs[3, col];
				}
			}
			return res;
		}

		/// <summary>Transforms a four-component vector.</summary>
		public static Vector4 operator *(Matrix4x4 lhs, Vector4 vector)
		{
			Vector4 res;
			res.x = lhs.m00 * vector.x + lhs.m01 * vector.y + lhs.m02 * vector.z + lhs.m03 * vector.w;
			res.y = lhs.m10 * vector.x + lhs.m11 * vector.y + lhs.m12 * vector.z + lhs.m13 * vector.w;
			res.z = lhs.m20 * vector.x + lhs.m21 * vector.y + lhs.m22 * vector.z + lhs.m23 * vector.w;
			res.w = lhs.m30 * vector.x + lhs.m31 * vector.y + lhs.m32 * vector.z + lhs.m33 * vector.w;
			return res;
		}
	}
}
