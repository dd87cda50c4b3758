// Part of the engine stand-in (UnityEngine): one sizing option of an automatically laid out GUI
// control.
namespace UnityEngine
{
	/// <summary>
	/// A sizing option (width, height, expansion) of a GUILayout control.
	/// </summary>
	public sealed class GUILayoutOption
	{
		/// <summary>What the option sets.</summary>
		internal enum Kind
		{
			FixedWidth,
			FixedHeight
		}

		internal readonly Kind kind;
		internal readonly object value;

		internal GUILayoutOption(Kind kind, object value)
		{
			this.kind = kind;
			this.value = value;
		}
	}
}
