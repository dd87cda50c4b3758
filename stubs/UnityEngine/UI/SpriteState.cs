// Part of the engine stand-in (UnityEngine.UI): the sprites a selectable's image swaps to in each
// state.
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// The sprites of a selectable's highlighted, pressed and disabled states.
	/// </summary>
	[Serializable]
	public struct SpriteState : IEquatable<SpriteState>
	{
		[SerializeField] private Sprite m_HighlightedSprite;
		[SerializeField] private Sprite m_PressedSprite;
		[SerializeField] private Sprite m_DisabledSprite;

		public Sprite highlightedSprite
		{
			get { return m_HighlightedSprite; }
			set { m_HighlightedSprite = value; }
		}

		public Sprite pressedSprite
		{
			get { return m_PressedSprite; }
			set { m_PressedSprite = value; }
		}

		public Sprite disabledSprite
		{
			get { return m_DisabledSprite; }
			set { m_DisabledSprite = value; }
		}

		public bool Equals(SpriteState other)
		{
			return highlightedSprite == other.highlightedSprite && pressedSprite == other.pressedSprite && disabledSprite == other.disabledSprite;
		}
	}
}
