// Part of the engine stand-in (UnityEngine): where text sits in its rectangle.
namespace UnityEngine
{
	/// <summary>
	/// Where text is anchored in its rectangle.
	/// </summary>
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}
}
