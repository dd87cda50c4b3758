// Part of the engine stand-in (UnityEngine): Resolution, the engine's screen resolution record.
namespace UnityEngine
{
	/// <summary>A screen resolution: width and height in pixels and refresh rate in Hz.</summary>
	public struct Resolution
	{
		private int m_Width;
		private int m_Height;
		private int m_RefreshRate;

		/// <summary>Width in pixels.</summary>
		public int width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		/// <summary>Height in pixels.</summary>
		public int height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>Refresh rate in Hz.</summary>
		public int refreshRate
		{
			get { return m_RefreshRate; }
			set { m_RefreshRate = value; }
		}

		/// <summary>As "1920 x 1080 @ 60Hz".</summary>
		public override string ToString()
		{
			return string.Format("{0} x {1} @ {2}Hz", m_Width, m_Height, m_RefreshRate);
		}
	}
}
