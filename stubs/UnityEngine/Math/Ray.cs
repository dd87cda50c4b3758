// Part of the engine stand-in (UnityEngine): Ray, the engine's half-line (origin and unit direction).
using System;

namespace UnityEngine
{
	/// <summary>A ray: an origin and a direction that is always normalised.</summary>
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		/// <summary>Creates a ray; the direction is normalised.</summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		/// <summary>Where the ray starts.</summary>
		public Vector3 origin
		{
			get { return m_Origin; }
			set { m_Origin = value; }
		}

		/// <summary>The ray's unit direction; set values are normalised.</summary>
		public Vector3 direction
		{
			get { return m_Direction; }
			set { m_Direction = value.normalized; }
		}

		/// <summary>The point distance units along the ray.</summary>
		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}

		/// <summary>As "Origin: (0.0, 0.0, 0.0), Dir: (0.0, 0.0, 1.0)".</summary>
		public override string ToString()
		{
			return string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
		}
	}
}
