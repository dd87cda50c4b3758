// Part of the engine stand-in (UnityEngine.UI): a UI text. It keeps its string
// and draws nothing; its preferred size is a plain estimate from the characters and font size.
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// Shows a string in the UI.
	/// </summary>
	public class Text : MaskableGraphic, ILayoutElement
	{
		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] private int m_FontSize = 14;
		[SerializeField] private float m_LineSpacing = 1f;

		protected Text()
		{
		}

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				string newText = value ?? string.Empty;
				if (m_Text == newText)
				{
					return;
				}

				m_Text = newText;
				SetVerticesDirty();
				SetLayoutDirty();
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

		/// <summary>A plain estimate: the longest line at half the font size a character.</summary>
		public virtual float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in m_Text.Split('\n'))
				{
					longest = Math.Max(longest, line.Length);
				}

				return longest * m_FontSize * 0.5f;
			}
		}

		public virtual float flexibleWidth
		{
			get { return -1f; }
		}

		public virtual float minHeight
		{
			get { return 0f; }
		}

		/// <summary>A plain estimate: the lines at the font size and line spacing.</summary>
		public virtual float preferredHeight
		{
			get { return m_Text.Length == 0 ? 0f : m_Text.Split('\n').Length * m_FontSize * m_LineSpacing; }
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
