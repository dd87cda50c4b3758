// Part of the engine stand-in (UnityEngine.UI): the tints a selectable's graphic takes in each
// state.
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// The colours of a selectable's states, their multiplier and the fade time between them.
	/// </summary>
	[Serializable]
	public struct ColorBlock : IEquatable<ColorBlock>
	{
		[SerializeField] private Color m_NormalColor;
		[SerializeField] private Color m_HighlightedColor;
		[SerializeField] private Color m_PressedColor;
		[SerializeField] private Color m_DisabledColor;
		[SerializeField] private float m_ColorMultiplier;
		[SerializeField] private float m_FadeDuration;

		public Color normalColor
		{
			get { return m_NormalColor; }
			set { m_NormalColor = value; }
		}

		public Color highlightedColor
		{
			get { return m_HighlightedColor; }
			set { m_HighlightedColor = value; }
		}

		public Color pressedColor
		{
			get { return m_PressedColor; }
			set { m_PressedColor = value; }
		}

		public Color disabledColor
		{
			get { return m_DisabledColor; }
			set { m_DisabledColor = value; }
		}

		public float colorMultiplier
		{
			get { return m_ColorMultiplier; }
			set { m_ColorMultiplier = value; }
		}

		public float fadeDuration
		{
			get { return m_FadeDuration; }
			set { m_FadeDuration = value; }
		}

		/// <summary>The colours a new selectable starts with.</summary>
		public static ColorBlock defaultColorBlock
		{
			get
			{
				ColorBlock block = new ColorBlock();
				block.m_NormalColor = new Color32(255, 255, 255, 255);
				block.m_HighlightedColor = new Color32(245, 245, 245, 255);
				block.m_PressedColor = new Color32(200, 200, 200, 255);
				block.m_DisabledColor = new Color32(200, 200, 200, 128);
				block.m_ColorMultiplier = 1f;
				block.m_FadeDuration = 0.1f;
				return block;
			}
		}

		public bool Equals(ColorBlock other)
		{
			return normalColor == other.normalColor && highlightedColor == other.highlightedColor && pressedColor == other.pressedColor
				&& disabledColor == other.disabledColor && colorMultiplier == other.colorMultiplier && fadeDuration == other.fadeDuration;
		}
	}
}
