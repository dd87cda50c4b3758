// Stand-in for InControl: one control of a device profile: its name, where it reads, what it stands for.
namespace InControl
{
	/// <summary>
	/// One control of a <see cref="UnityInputDeviceProfile"/>: its <see cref="Handle"/>, the
	/// <see cref="Source"/> it reads and the standard control it stands for (<see cref="Target"/>).
	/// </summary>
	public class InputControlMapping
	{
		public string Handle;

		public InputControlSource Source;

		public InputControlType Target;
	}
}
