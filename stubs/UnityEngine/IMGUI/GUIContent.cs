// Part of the engine stand-in (UnityEngine): what an immediate-mode GUI control shows.
namespace UnityEngine
{
	/// <summary>
	/// The text and tooltip an immediate-mode GUI control shows.
	/// </summary>
	public class GUIContent
	{
		public GUIContent()
		{
			text = "";
			tooltip = "";
		}

		public GUIContent(string text) : this(text, "")
		{
		}

		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}

		public string text { get; set; }

		public string tooltip { get; set; }
	}
}
