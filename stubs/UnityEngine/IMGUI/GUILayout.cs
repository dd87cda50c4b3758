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

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void Label(GUIContent content, params GUILayoutOption[] options)
		{
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return false;
		}

		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			return text;
		}

		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return text;
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return text;
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption(GUILayoutOption.Kind.FixedWidth, width);
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption(GUILayoutOption.Kind.FixedHeight, height);
		}
	}
}
