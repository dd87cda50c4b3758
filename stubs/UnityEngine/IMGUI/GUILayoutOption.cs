// Part of the engine stand-in (UnityEngine): one sizing option of an automatically laid out GUI
// control.
namespace UnityEngine
{
	/// <summary>
	/// A sizing option (width, height, expansion) of a GUILayout control.
	/// </summary>
	public sealed class GUILayoutOption
	{
	}
}
