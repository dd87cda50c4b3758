// Stand-in for InControl: the makes of game pad.
namespace InControl
{
	/// <summary>
	/// The make of a game pad, which decides the button art.
	/// </summary>
	public enum InputDeviceStyle
	{
		Unknown,
		Xbox360,
		XboxOne,
		PlayStation4,
		Steam
	}
}
