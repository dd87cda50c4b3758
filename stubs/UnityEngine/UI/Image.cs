// Part of the engine stand-in (UnityEngine.UI): a UI image. It keeps its sprite and fill settings
// and draws nothing; its preferred size is its sprite's size.
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// Shows a sprite in the UI.
	/// </summary>
	public class Image : MaskableGraphic, ILayoutElement
	{
		/// <summary>How the sprite fills the rectangle.</summary>
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		/// <summary>How a filled image fills.</summary>
		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4
		}

		[SerializeField] private Sprite m_Sprite;
		[NonSerialized] private Sprite m_OverrideSprite;
		[SerializeField] private Type m_Type = Type.Simple;
		[SerializeField] private bool m_PreserveAspect;
		[SerializeField] private bool m_FillCenter = true;
		[SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
		[SerializeField] private float m_FillAmount = 1f;
		[SerializeField] private bool m_FillClockwise = true;
		[SerializeField] private int m_FillOrigin;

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

		public Type type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public bool preserveAspect
		{
			get { return m_PreserveAspect; }
			set { m_PreserveAspect = value; }
		}

		public bool fillCenter
		{
			get { return m_FillCenter; }
			set { m_FillCenter = value; }
		}

		public FillMethod fillMethod
		{
			get { return m_FillMethod; }
			set { m_FillMethod = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public bool fillClockwise
		{
			get { return m_FillClockwise; }
			set { m_FillClockwise = value; }
		}

		public int fillOrigin
		{
			get { return m_FillOrigin; }
			set { m_FillOrigin = value; }
		}

		public bool hasBorder
		{
			get { return false; }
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
