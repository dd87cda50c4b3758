// Part of the engine stand-in (UnityEngine.UI): a UI image. It keeps its sprite
// and draws nothing; its preferred size is its sprite's size.
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// Shows a sprite in the UI.
	/// </summary>
	public class Image : MaskableGraphic, ILayoutElement
	{
		[SerializeField] private Sprite m_Sprite;
		[NonSerialized] private Sprite m_OverrideSprite;

		protected Image()
		{
		}

		public Sprite sprite
		{
			get { return m_Sprite; }
			set
			{
				if (m_Sprite == value)
				{
					return;
				}

				m_Sprite = value;
				SetAllDirty();
			}
		}

		/// <summary>The sprite shown: the override if one is set, else <see cref="sprite"/>.</summary>
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
			set
			{
				if (m_OverrideSprite == value)
				{
					return;
				}

				m_OverrideSprite = value;
				SetAllDirty();
			}
		}

		public override void SetNativeSize()
		{
			Sprite shown = overrideSprite;
			if (shown != null)
			{
				rectTransform.anchorMax = rectTransform.anchorMin;
				rectTransform.sizeDelta = shown.rect.size;
			}
		}

		public virtual void CalculateLayoutInputHorizontal()
		{
		}

		public virtual void CalculateLayoutInputVertical()
		{
		}

		public virtual float minWidth
		{
			get { return 0f; }
		}

		public virtual float preferredWidth
		{
			get { return overrideSprite == null ? 0f : overrideSprite.rect.width; }
		}

		public virtual float flexibleWidth
		{
			get { return -1f; }
		}

		public virtual float minHeight
		{
			get { return 0f; }
		}

		public virtual float preferredHeight
		{
			get { return overrideSprite == null ? 0f : overrideSprite.rect.height; }
		}

		public virtual float flexibleHeight
		{
			get { return -1f; }
		}

		public virtual int layoutPriority
		{
			get { return 0; }
		}
	}
}
