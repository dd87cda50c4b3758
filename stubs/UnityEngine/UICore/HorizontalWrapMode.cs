// Part of the engine stand-in (UnityEngine): what text does at the end of a line.
namespace UnityEngine
{
	/// <summary>
	/// Whether text wraps at the rectangle's width or runs over it.
	/// </summary>
	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}
}
