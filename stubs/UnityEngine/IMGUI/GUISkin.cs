// Part of the engine stand-in (UnityEngine): the set of styles the immediate-mode GUI uses.
namespace UnityEngine
{
	/// <summary>
	/// The styles of the immediate-mode GUI's controls.
	/// </summary>
	public sealed class GUISkin : ScriptableObject
	{
		public GUISkin()
		{
			box = new GUIStyle();
			box.name = "box";
			button = new GUIStyle();
			button.name = "button";
			label = new GUIStyle();
			label.name = "label";
			textField = new GUIStyle();
			textField.name = "textfield";
			textArea = new GUIStyle();
			textArea.name = "textarea";
			toggle = new GUIStyle();
			toggle.name = "toggle";
			window = new GUIStyle();
			window.name = "window";
		}

		public GUIStyle box { get; set; }

		public GUIStyle button { get; set; }

		public GUIStyle label { get; set; }

		public GUIStyle textField { get; set; }

		public GUIStyle textArea { get; set; }

		public GUIStyle toggle { get; set; }

		public GUIStyle window { get; set; }
	}
}
