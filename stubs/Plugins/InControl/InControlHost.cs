// Stand-in for InControl: THE HOST'S CONTROLS. Attaching pads and a fresh start, for the host and tests only. The game's own code never calls these.
namespace InControl
{
	/// <summary>
	/// The host's side of the InControl stand-in. Keys and the mouse are the engine's (set them
	/// through <c>UnityEngine.EngineHost</c>); pads are attached and pressed here.
	/// </summary>
	public static class InControlHost
	{
		/// <summary>Attaches a pad of that make; press its controls through the device returned.</summary>
		public static HostPadDevice AttachPad(InputDeviceStyle style, string name = null)
		{
			HostPadDevice pad = new HostPadDevice(name ?? style + " Controller", style);
			InputManager.AttachDevice(pad);
			return pad;
		}

		/// <summary>
		/// Forgets every device, device manager, attached action set and change handler; the
		/// keyboard profiles are attached again on next use.
		/// </summary>
		public static void Reset()
		{
			InputManager.Reset();
		}
	}
}
