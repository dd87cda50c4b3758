// Stand-in for InControl: the mouse controls a mouse binding names.
namespace InControl
{
	/// <summary>
	/// Mouse buttons and the halves of the mouse's movement and wheel axes.
	/// </summary>
	public enum Mouse
	{
		None,
		LeftButton,
		RightButton,
		NegativeX,
		PositiveX,
		NegativeY,
		PositiveY,
		PositiveScrollWheel,
		NegativeScrollWheel
	}
}
