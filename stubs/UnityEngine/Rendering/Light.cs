// Part of the engine stand-in (UnityEngine): Light — a light's settings (kept and returned; nothing is lit).
namespace UnityEngine
{
	/// <summary>The kind of a light.</summary>
	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}

	/// <summary>The shadows a light casts.</summary>
	public enum LightShadows
	{
		None = 0,
		Hard = 1,
		Soft = 2
	}

	/// <summary>
	/// A light: its kind, colour, intensity, reach, shadows and cookie.
	/// </summary>
	public class Light : Behaviour
	{
		[SerializeField] private LightType m_Type = LightType.Point;
		[SerializeField] private Color m_Color = new Color(1f, 1f, 1f, 1f);
		[SerializeField] private float m_Intensity = 1f;
		[SerializeField] private float m_Range = 10f;
		[SerializeField] private LightShadows m_Shadows = LightShadows.None;
		[SerializeField] private Texture m_Cookie;

		public LightType type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public float intensity
		{
			get { return m_Intensity; }
			set { m_Intensity = value; }
		}

		public float range
		{
			get { return m_Range; }
			set { m_Range = value; }
		}

		public LightShadows shadows
		{
			get { return m_Shadows; }
			set { m_Shadows = value; }
		}

		/// <summary>The texture the light projects.</summary>
		public Texture cookie
		{
			get { return m_Cookie; }
			set { m_Cookie = value; }
		}
	}
}
