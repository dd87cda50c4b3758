// Part of the engine stand-in (UnityEngine): the immediate-mode GUI with automatic layout. It draws
// nothing; buttons are never pressed and fields give back the text they were given.
namespace UnityEngine
{
	/// <summary>
	/// Immediate-mode GUI controls laid out automatically.
	/// </summary>
	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return text;
		}
	}
}
