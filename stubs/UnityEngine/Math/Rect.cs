// Part of the engine stand-in (UnityEngine): Rect, the engine's 2D rectangle.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 2D rectangle given by its minimum corner (x, y) and its size. Setting xMin or yMin keeps the opposite edge;
	/// setting xMax or yMax changes the size.
	/// </summary>
	[Serializable]
	public struct Rect
	{
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		/// <summary>Creates a rectangle from its minimum corner and size.</summary>
		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		/// <summary>Creates a rectangle from its minimum corner and size.</summary>
		public Rect(Vector2 position, Vector2 size)
		{
			m_XMin = position.x;
			m_YMin = position.y;
			m_Width = size.x;
			m_Height = size.y;
		}

		/// <summary>X of the minimum corner.</summary>
		public float x
		{
			get { return m_XMin; }
			set { m_XMin = value; }
		}

		/// <summary>Y of the minimum corner.</summary>
		public float y
		{
			get { return m_YMin; }
			set { m_YMin = value; }
		}

		/// <summary>The minimum corner.</summary>
		public Vector2 position
		{
			get { return new Vector2(m_XMin, m_YMin); }
			set
			{
				m_XMin = value.x;
				m_YMin = value.y;
			}
		}

		/// <summary>The centre; setting it moves the rectangle.</summary>
		public Vector2 center
		{
			get { return new Vector2(x + m_Width / 2f, y + m_Height / 2f); }
			set
			{
				m_XMin = value.x - m_Width / 2f;
				m_YMin = value.y - m_Height / 2f;
			}
		}

		/// <summary>The minimum corner; setting it keeps the maximum corner.</summary>
		public Vector2 min
		{
			get { return new Vector2(xMin, yMin); }
			set
			{
				xMin = value.x;
				yMin = value.y;
			}
		}

		/// <summary>The maximum corner; setting it keeps the minimum corner.</summary>
		public Vector2 max
		{
			get { return new Vector2(xMax, yMax); }
			set
			{
				xMax = value.x;
				yMax = value.y;
			}
		}

		/// <summary>Width.</summary>
		public float width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		/// <summary>Height.</summary>
		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>Width and height.</summary>
		public Vector2 size
		{
			get { return new Vector2(m_Width, m_Height); }
			set
			{
				m_Width = value.x;
				m_Height = value.y;
			}
		}

		/// <summary>The left edge; setting it keeps the right edge.</summary>
		public float xMin
		{
			get { return m_XMin; }
			set
			{
				float oldXMax = xMax;
				m_XMin = value;
				m_Width = oldXMax - m_XMin;
			}
		}

		/// <summary>The bottom edge; setting it keeps the top edge.</summary>
		public float yMin
		{
			get { return m_YMin; }
			set
			{
				float oldYMax = yMax;
				m_YMin = value;
				m_Height = oldYMax - m_YMin;
			}
		}

		/// <summary>The right edge; setting it changes the width.</summary>
		public float xMax
		{
			get { return m_Width + m_XMin; }
			set { m_Width = value - m_XMin; }
		}

		/// <summary>The top edge; setting it changes the height.</summary>
		public float yMax
		{
			get { return m_Height + m_YMin; }
			set { m_Height = value - m_YMin; }
		}

		/// <summary>True when the point lies inside (minimum edges included, maximum edges excluded).</summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		/// <summary>Exact equality.</summary>
		public override bool Equals(object other)
		{
			if (!(other is Rect))
			{
				return false;
			}
			Rect rhs = (Rect)other;
			return x.Equals(rhs.x) && y.Equals(rhs.y) && width.Equals(rhs.width) && height.Equals(rhs.height);
		}

		/// <summary>The engine's hash of the rectangle.</summary>
		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
		}

		/// <summary>As "(x:0.00, y:0.00, width:1.00, height:1.00)".</summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
