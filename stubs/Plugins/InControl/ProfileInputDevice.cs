// Stand-in for InControl: the device InControl makes for a keyboard-and-mouse profile; its controls read their sources.
using System.Collections.Generic;

namespace InControl
{
	/// <summary>
	/// A device described by a keyboard-and-mouse <see cref="UnityInputDeviceProfile"/>: each of
	/// its controls reads the key or mouse control the profile names for it.
	/// </summary>
	internal sealed class ProfileInputDevice : InputDevice
	{
		private readonly List<KeyValuePair<InputControl, InputControlSource>> sources = new List<KeyValuePair<InputControl, InputControlSource>>();

		internal ProfileInputDevice(UnityInputDeviceProfile profile) : base(profile.Name)
		{
			DeviceClass = profile.DeviceClass;
			DeviceStyle = profile.DeviceStyle;
			AddMappings(profile.ButtonMappings);
			AddMappings(profile.AnalogMappings);
		}

		private void AddMappings(InputControlMapping[] mappings)
		{
			if (mappings == null)
			{
				return;
			}

			foreach (InputControlMapping mapping in mappings)
			{
				if (mapping == null || mapping.Source == null)
				{
					continue;
				}

				InputControl control = AddControl(mapping.Target, mapping.Handle);
				sources.Add(new KeyValuePair<InputControl, InputControlSource>(control, mapping.Source));
			}
		}

		public override void Update(ulong updateTick, float deltaTime)
		{
			foreach (KeyValuePair<InputControl, InputControlSource> pair in sources)
			{
				pair.Key.UpdateWithValue(pair.Value.GetValue(this), updateTick, deltaTime);
			}
		}
	}
}
