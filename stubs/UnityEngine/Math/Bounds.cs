// Part of the engine stand-in (UnityEngine): Bounds, the engine's axis-aligned bounding box.
using System;

namespace UnityEngine
{
	/// <summary>
	/// An axis-aligned box given by its centre and extents (half its size). <c>==</c> compares centre and extents
	/// approximately, as <see cref="Vector3"/> does.
	/// </summary>
	[Serializable]
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		/// <summary>Creates a box from its centre and full size.</summary>
		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		/// <summary>The centre.</summary>
		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		/// <summary>The full size (twice the extents).</summary>
		public Vector3 size
		{
			get { return m_Extents * 2f; }
			set { m_Extents = value * 0.5f; }
		}

		/// <summary>Half the size.</summary>
		public Vector3 extents
		{
			get { return m_Extents; }
			set { m_Extents = value; }
		}

		/// <summary>The minimum corner; setting it keeps the maximum corner.</summary>
		public Vector3 min
		{
			get { return center - extents; }
			set { SetMinMax(value, max); }
		}

		/// <summary>The maximum corner; setting it keeps the minimum corner.</summary>
		public Vector3 max
		{
			get { return center + extents; }
			set { SetMinMax(min, value); }
		}

		/// <summary>Sets the box from its two corners.</summary>
		public void SetMinMax(Vector3 min, Vector3 max)
		{
			extents = (max - min) * 0.5f;
			center = min + extents;
		}

		/// <summary>Grows the box to include a point.</summary>
		public void Encapsulate(Vector3 point)
		{
			SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
		}

		/// <summary>Grows the box to include another box.</summary>
		public void Encapsulate(Bounds bounds)
		{
			Encapsulate(bounds.center - bounds.extents);
			Encapsulate(bounds.center + bounds.extents);
		}

		/// <summary>Grows the size by amount on every axis.</summary>
		public void Expand(float amount)
		{
			amount *= 0.5f;
			extents += new Vector3(amount, amount, amount);
		}

		/// <summary>Grows the size by amount, axis by axis.</summary>
		public void Expand(Vector3 amount)
		{
			extents += amount * 0.5f;
		}

		/// <summary>True when the boxes touch or overlap.</summary>
		public bool Intersects(Bounds bounds)
		{
			Vector3 aMin = min;
			Vector3 aMax = max;
			Vector3 bMin = bounds.min;
			Vector3 bMax = bounds.max;
			return aMin.x <= bMax.x && aMax.x >= bMin.x
				&& aMin.y <= bMax.y && aMax.y >= bMin.y
				&& aMin.z <= bMax.z && aMax.z >= bMin.z;
		}

		/// <summary>True when the point lies inside or on the box.</summary>
		public bool Contains(Vector3 point)
		{
			Vector3 aMin = min;
			Vector3 aMax = max;
			return point.x >= aMin.x && point.x <= aMax.x
				&& point.y >= aMin.y && point.y <= aMax.y
				&& point.z >= aMin.z && point.z <= aMax.z;
		}

		/// <summary>The squared distance from the point to the box (0 inside).</summary>
		public float SqrDistance(Vector3 point)
		{
			float sqrDistance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float offset = point[i] - m_Center[i];
				float extent = m_Extents[i];
				if (offset < -extent)
				{
					float delta = offset + extent;
					sqrDistance += delta * delta;
				}
				else if (offset > extent)
				{
					float delta = offset - extent;
					sqrDistance += delta * delta;
				}
			}
			return sqrDistance;
		}

		/// <summary>The point on or in the box nearest to point (point itself when inside).</summary>
		public Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 aMin = min;
			Vector3 aMax = max;
			return new Vector3(
				Mathf.Clamp(point.x, aMin.x, aMax.x),
				Mathf.Clamp(point.y, aMin.y, aMax.y),
				Mathf.Clamp(point.z, aMin.z, aMax.z));
		}

		/// <summary>Exact equality of centre and extents.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Bounds))
			{
				return false;
			}
			Bounds rhs = (Bounds)other;
			return center.Equals(rhs.center) && extents.Equals(rhs.extents);
		}

		/// <summary>The engine's hash of the box.</summary>
		public override int GetHashCode()
		{
			return center.GetHashCode() ^ (extents.GetHashCode() << 2);
		}

		/// <summary>As "Center: (0.0, 0.0, 0.0), Extents: (0.5, 0.5, 0.5)".</summary>
		public override string ToString()
		{
			return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
