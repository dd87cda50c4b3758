// Stand-in for InControl: a pad read through the Xbox One's own input API (never connected off that console).
namespace InControl
{
	/// <summary>
	/// The pad in one slot of the Xbox One. Off that console no pad is ever connected.
	/// </summary>
	public class XboxOneInputDevice : InputDevice
	{
		public XboxOneInputDevice(uint joystickId) : base("Xbox One Controller")
		{
			DeviceClass = InputDeviceClass.Controller;
			DeviceStyle = InputDeviceStyle.XboxOne;
		}

		/// <summary>Always false: the stand-in has no Xbox One input API.</summary>
		public bool IsConnected
		{
			get { return false; }
		}
	}
}
