// Stand-in for InControl: a binding to a standard control of the device an action set reads.
namespace InControl
{
	/// <summary>
	/// A binding to a standard control (a button, a stick direction ...) of the device the action
	/// reads (its set's device, else the active device).
	/// </summary>
	public class DeviceBindingSource : BindingSource
	{
		public DeviceBindingSource(InputControlType control)
		{
			Control = control;
		}

		public InputControlType Control { get; protected set; }

		/// <summary>The control's handle on the active device where it has that control, else the control's type.</summary>
		public override string Name
		{
			get
			{
				InputControl control = InputManager.ActiveDevice.GetControl(Control);
				if (control != InputControl.Null && !string.IsNullOrEmpty(control.Handle))
				{
					return control.Handle;
				}

				return Control.ToString();
			}
		}

		public override string DeviceName
		{
			get
			{
				InputDevice device = InputManager.ActiveDevice;
				return device.DeviceClass == InputDeviceClass.Controller ? device.Name : "Controller";
			}
		}

		public override BindingSourceType BindingSourceType
		{
			get { return BindingSourceType.DeviceBindingSource; }
		}

		public override float GetValue(InputDevice inputDevice)
		{
			if (inputDevice == null)
			{
				return 0f;
			}

			return inputDevice.GetControl(Control).RawValue;
		}

		public override bool Equals(BindingSource other)
		{
			DeviceBindingSource device = other as DeviceBindingSource;
			return !ReferenceEquals(device, null) && device.Control == Control;
		}

		public override int GetHashCode()
		{
			return Control.GetHashCode();
		}
	}
}
