// Stand-in for InControl: a device (a game pad, or the keyboard and mouse through a profile) with its controls.
using System.Collections.Generic;

namespace InControl
{
	/// <summary>
	/// A device and its controls. Each InControl update the device sets its controls' values
	/// (<see cref="Update"/>), then they are committed; the device with the latest change is the
	/// active device.
	/// </summary>
	public class InputDevice
	{
		/// <summary>The device InControl answers with when there is none.</summary>
		public static readonly InputDevice Null = new InputDevice("None");

		private readonly List<InputControl> controls = new List<InputControl>();
		private readonly Dictionary<InputControlType, InputControl> byType = new Dictionary<InputControlType, InputControl>();

		public InputDevice() : this(string.Empty)
		{
		}

		public InputDevice(string name)
		{
			Name = name;
			DeviceClass = InputDeviceClass.Unknown;
			DeviceStyle = InputDeviceStyle.Unknown;
		}

		public string Name { get; protected set; }

		public InputDeviceClass DeviceClass { get; protected set; }

		public InputDeviceStyle DeviceStyle { get; protected set; }

		/// <summary>Whether the device is attached to the input manager.</summary>
		internal bool IsAttached { get; set; }

		/// <summary>The InControl update in which a control of this device last changed.</summary>
		internal ulong LastChangeTick { get; private set; }

		/// <summary>The control standing for <paramref name="controlType"/>, or <see cref="InputControl.Null"/>.</summary>
		public InputControl GetControl(InputControlType controlType)
		{
			InputControl control;
			return byType.TryGetValue(controlType, out control) ? control : InputControl.Null;
		}

		/// <summary>Adds a control (a second one for the same type replaces the first in lookups).</summary>
		protected InputControl AddControl(InputControlType controlType, string handle)
		{
			InputControl control = new InputControl(handle, controlType);
			controls.Add(control);
			if (controlType != InputControlType.None)
			{
				byType[controlType] = control;
			}

			return control;
		}

		/// <summary>Sets the value of the control of that type for this update.</summary>
		protected void UpdateWithValue(InputControlType controlType, float value, ulong updateTick, float deltaTime)
		{
			GetControl(controlType).UpdateWithValue(value, updateTick, deltaTime);
		}

		/// <summary>Sets this update's values of the controls (a device of its own overrides this).</summary>
		public virtual void Update(ulong updateTick, float deltaTime)
		{
		}

		public InputControl Action2
		{
			get { return GetControl(InputControlType.Action2); }
		}

		public InputControl Action3
		{
			get { return GetControl(InputControlType.Action3); }
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>One InControl update: clear, let the device set its values, commit them.</summary>
		internal void RunUpdate(ulong updateTick, float deltaTime)
		{
			foreach (InputControl control in controls)
			{
				control.PrepareForUpdate();
			}

			Update(updateTick, deltaTime);

			bool changed = false;
			foreach (InputControl control in controls)
			{
				changed |= control.CommitNext(updateTick);
			}

			if (changed)
			{
				LastChangeTick = updateTick;
			}
		}
	}
}
