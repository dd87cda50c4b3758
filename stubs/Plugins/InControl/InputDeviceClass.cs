// Stand-in for InControl: the kinds of device.
namespace InControl
{
	/// <summary>
	/// The kind of a device.
	/// </summary>
	public enum InputDeviceClass
	{
		Unknown,
		Controller,
		Keyboard,
		Mouse
	}
}
