// Stand-in for InControl: the standard controls of a device.
namespace InControl
{
	/// <summary>
	/// The standard controls of a game pad, whatever its make.
	/// </summary>
	public enum InputControlType
	{
		None,
		LeftStickUp,
		LeftStickDown,
		LeftStickLeft,
		LeftStickRight,
		LeftStickButton,
		RightStickUp,
		RightStickDown,
		RightStickLeft,
		RightStickRight,
		RightStickButton,
		DPadUp,
		DPadDown,
		DPadLeft,
		DPadRight,
		LeftTrigger,
		RightTrigger,
		LeftBumper,
		RightBumper,
		Action1,
		Action2,
		Action3,
		Action4,
		Start,
		Command
	}
}
