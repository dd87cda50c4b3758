// Part of the engine stand-in (UnityEngine): how a GUI style looks in one state.
namespace UnityEngine
{
	/// <summary>
	/// The text colour of a GUI style in one state (normal, hover, active …).
	/// </summary>
	public class GUIStyleState
	{
		public Color textColor { get; set; }

		internal GUIStyleState Copy()
		{
			GUIStyleState copy = new GUIStyleState();
			copy.textColor = textColor;
			return copy;
		}
	}
}
