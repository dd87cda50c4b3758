// Part of the engine stand-in (UnityEngine): how an immediate-mode GUI control looks. It keeps what
// is set; drawing draws nothing, and a content's size is a plain estimate from its text.
namespace UnityEngine
{
	/// <summary>
	/// The look of an immediate-mode GUI control: font, colours, alignment, spacing.
	/// </summary>
	public sealed class GUIStyle
	{
		public GUIStyle()
		{
			name = "";
			normal = new GUIStyleState();
			hover = new GUIStyleState();
			active = new GUIStyleState();
			focused = new GUIStyleState();
			margin = new RectOffset();
			padding = new RectOffset();
			alignment = TextAnchor.UpperLeft;
			richText = true;
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = other.normal.Copy();
			hover = other.hover.Copy();
			active = other.active.Copy();
			focused = other.focused.Copy();
			margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			richText = other.richText;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
		}

		public string name { get; set; }

		public GUIStyleState normal { get; set; }

		public GUIStyleState hover { get; set; }

		public GUIStyleState active { get; set; }

		public GUIStyleState focused { get; set; }

		public RectOffset margin { get; set; }

		public RectOffset padding { get; set; }

		public Font font { get; set; }

		/// <summary>The font size; 0 means the font's own size.</summary>
		public int fontSize { get; set; }

		public FontStyle fontStyle { get; set; }

		public TextAnchor alignment { get; set; }

		public bool wordWrap { get; set; }

		public bool richText { get; set; }

		public float fixedWidth { get; set; }

		public float fixedHeight { get; set; }

		public bool stretchWidth { get; set; }

		public bool stretchHeight { get; set; }

		/// <summary>
		/// A plain estimate of the content's size: the longest line at half the font size a
		/// character, the lines at the font size, plus padding.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 13f;
			string text = content == null || content.text == null ? "" : content.text;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Mathf.Max(longest, line.Length);
			}

			float width = fixedWidth > 0f ? fixedWidth : longest * size * 0.5f + padding.horizontal;
			float height = fixedHeight > 0f ? fixedHeight : lines.Length * size + padding.vertical;
			return new Vector2(width, height);
		}

		public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
		}
	}
}
