// Stand-in for InControl: the base of a device manager, which attaches and detaches the devices it finds.
using System.Collections.Generic;

namespace InControl
{
	/// <summary>
	/// Finds devices of one kind; updated by the input manager each frame, before the devices.
	/// </summary>
	public abstract class InputDeviceManager
	{
		protected List<InputDevice> devices = new List<InputDevice>();

		public abstract void Update(ulong updateTick, float deltaTime);

		public virtual void Destroy()
		{
		}
	}
}
