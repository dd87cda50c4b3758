// Part of the engine stand-in (UnityEngine): Plane, the engine's infinite plane (unit normal and distance).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// An infinite plane: the points p where <c>Dot(normal, p) + distance == 0</c>, normal of unit length. The side
	/// the normal points to is the positive side.
	/// </summary>
	public struct Plane
	{
		private Vector3 m_Normal;
		private float m_Distance;

		/// <summary>The plane with the given normal through the given point.</summary>
		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = Vector3.Normalize(inNormal);
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		/// <summary>The plane with the given normal and distance from the origin.</summary>
		public Plane(Vector3 inNormal, float d)
		{
			m_Normal = Vector3.Normalize(inNormal);
			m_Distance = d;
		}

		/// <summary>The plane through three points, facing the side from which they run clockwise.</summary>
		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			m_Normal = Vector3.Normalize(Vector3.Cross(b - a, c - a));
			m_Distance = -Vector3.Dot(m_Normal, a);
		}

		/// <summary>The plane's normal.</summary>
		public Vector3 normal
		{
			get { return m_Normal; }
			set { m_Normal = value; }
		}

		/// <summary>The signed distance from the origin to the plane, along the normal.</summary>
		public float distance
		{
			get { return m_Distance; }
			set { m_Distance = value; }
		}

		/// <summary>
		/// True when the ray hits the plane ahead of its origin; enter is the distance along the ray (negative when the
		/// plane lies behind, 0 when the ray is parallel).
		/// </summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal);
			float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vdot, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}

		/// <summary>As "(normal:(0.0, 1.0, 0.0), distance:0.0)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(normal:({0:F1}, {1:F1}, {2:F1}), distance:{3:F1})", m_Normal.x, m_Normal.y, m_Normal.z, m_Distance);
		}
	}
}
