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

		/// <summary>As "(normal:(0.0, 1.0, 0.0), distance:0.0)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(normal:({0:F1}, {1:F1}, {2:F1}), distance:{3:F1})", m_Normal.x, m_Normal.y, m_Normal.z, m_Distance);
		}
	}
}
