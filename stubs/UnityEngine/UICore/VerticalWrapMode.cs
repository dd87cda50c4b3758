// Part of the engine stand-in (UnityEngine): what text does past the bottom of its rectangle.
namespace UnityEngine
{
	/// <summary>
	/// Whether text is cut at the rectangle's height or runs over it.
	/// </summary>
	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}
}
