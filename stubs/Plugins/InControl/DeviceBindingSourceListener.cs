// Stand-in for InControl: listens for the next standard control pressed on the device.
using System;

namespace InControl
{
	/// <summary>
	/// Waits until no control of the device is pressed, then for one to be pressed and let go:
	/// that control becomes the binding.
	/// </summary>
	internal sealed class DeviceBindingSourceListener : BindingSourceListener
	{
		private InputControlType detectFound;
		private int detectPhase;

		public void Reset()
		{
			detectFound = InputControlType.None;
			detectPhase = 0;
		}

		public BindingSource Listen(BindingListenOptions listenOptions, InputDevice device)
		{
			if (!listenOptions.IncludeControllers || device == null || device == InputDevice.Null)
			{
				return null;
			}

			if (detectPhase == 2 && detectFound != InputControlType.None && !device.GetControl(detectFound).RawState)
			{
				BindingSource binding = new DeviceBindingSource(detectFound);
				Reset();
				return binding;
			}

			InputControlType pressed = InputControlType.None;
			foreach (InputControlType type in Enum.GetValues(typeof(InputControlType)))
			{
				if (type != InputControlType.None && device.GetControl(type).RawState)
				{
					pressed = type;
					break;
				}
			}

			if (pressed != InputControlType.None)
			{
				if (detectPhase == 1)
				{
					detectFound = pressed;
					detectPhase = 2;
				}
			}
			else if (detectPhase == 0)
			{
				detectPhase = 1;
			}

			return null;
		}
	}
}
