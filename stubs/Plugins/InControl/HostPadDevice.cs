// Stand-in for InControl: THE HOST'S CONTROLS. A game pad the host or a test attaches and presses (see InControlHost).
using System.Collections.Generic;

namespace InControl
{
	/// <summary>
	/// A pad with every standard control, whose controls the host presses, holds and releases.
	/// A press or release asked for between frames applies at the next InControl update.
	/// </summary>
	public sealed class HostPadDevice : InputDevice
	{
		private readonly Dictionary<InputControlType, float> held = new Dictionary<InputControlType, float>();
		private readonly Dictionary<InputControlType, float> holdNext = new Dictionary<InputControlType, float>();
		private readonly HashSet<InputControlType> pressOnce = new HashSet<InputControlType>();
		private readonly HashSet<InputControlType> releaseNext = new HashSet<InputControlType>();
		private readonly HashSet<InputControlType> releaseAfter = new HashSet<InputControlType>();

		internal HostPadDevice(string name, InputDeviceStyle style) : base(name)
		{
			DeviceClass = InputDeviceClass.Controller;
			DeviceStyle = style;
			foreach (InputControlType type in System.Enum.GetValues(typeof(InputControlType)))
			{
				if (type != InputControlType.None)
				{
					AddControl(type, type.ToString());
				}
			}
		}

		/// <summary>The control goes down at the next update and up at the one after.</summary>
		public void Press(InputControlType control)
		{
			holdNext[control] = 1f;
			pressOnce.Add(control);
		}

		/// <summary>The control goes to <paramref name="value"/> (1: fully pressed) at the next update and stays.</summary>
		public void Hold(InputControlType control, float value = 1f)
		{
			holdNext[control] = value;
			pressOnce.Remove(control);
		}

		/// <summary>The control goes up at the next update.</summary>
		public void Release(InputControlType control)
		{
			releaseNext.Add(control);
		}

		public override void Update(ulong updateTick, float deltaTime)
		{
			foreach (InputControlType control in releaseAfter)
			{
				if (!holdNext.ContainsKey(control))
				{
					held.Remove(control);
				}
			}

			releaseAfter.Clear();
			foreach (InputControlType control in releaseNext)
			{
				if (!holdNext.ContainsKey(control))
				{
					held.Remove(control);
				}
			}

			releaseNext.Clear();
			foreach (KeyValuePair<InputControlType, float> pair in holdNext)
			{
				held[pair.Key] = pair.Value;
				if (pressOnce.Contains(pair.Key))
				{
					releaseAfter.Add(pair.Key);
				}
			}

			holdNext.Clear();
			pressOnce.Clear();
			foreach (KeyValuePair<InputControlType, float> pair in held)
			{
				UpdateWithValue(pair.Key, pair.Value, updateTick, deltaTime);
			}
		}
	}
}
