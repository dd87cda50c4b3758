// Stand-in for InControl: where a control of a device profile reads its value.
namespace InControl
{
	/// <summary>
	/// A source of a value for a device's control (a key, a mouse control ...).
	/// </summary>
	public interface InputControlSource
	{
		float GetValue(InputDevice inputDevice);

		bool GetState(InputDevice inputDevice);
	}
}
