// Stand-in for InControl: a binding to a mouse button or half of a mouse axis, read from the engine's mouse.
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// A binding to a mouse button (1 while held) or to one half of the mouse's movement or wheel
	/// (the size of the engine's "Mouse X", "Mouse Y" or "Mouse ScrollWheel" axis that way, else 0).
	/// </summary>
	public class MouseBindingSource : BindingSource
	{
		public MouseBindingSource(Mouse mouseControl)
		{
			Control = mouseControl;
		}

		public Mouse Control { get; protected set; }

		public override string Name
		{
			get
			{
				switch (Control)
				{
					case Mouse.LeftButton: return "Left Mouse Button";
					case Mouse.RightButton: return "Right Mouse Button";
					case Mouse.NegativeX: return "Mouse Left";
					case Mouse.PositiveX: return "Mouse Right";
					case Mouse.NegativeY: return "Mouse Down";
					case Mouse.PositiveY: return "Mouse Up";
					case Mouse.PositiveScrollWheel: return "Mouse Wheel Up";
					case Mouse.NegativeScrollWheel: return "Mouse Wheel Down";
					default: return "None";
				}
			}
		}

		public override string DeviceName
		{
			get { return "Mouse"; }
		}

		public override BindingSourceType BindingSourceType
		{
			get { return BindingSourceType.MouseBindingSource; }
		}

		public override float GetValue(InputDevice inputDevice)
		{
			switch (Control)
			{
				case Mouse.LeftButton: return Input.GetMouseButton(0) ? 1f : 0f;
				case Mouse.RightButton: return Input.GetMouseButton(1) ? 1f : 0f;
				case Mouse.NegativeX: return Mathf.Max(0f, -Input.GetAxisRaw("Mouse X"));
				case Mouse.PositiveX: return Mathf.Max(0f, Input.GetAxisRaw("Mouse X"));
				case Mouse.NegativeY: return Mathf.Max(0f, -Input.GetAxisRaw("Mouse Y"));
				case Mouse.PositiveY: return Mathf.Max(0f, Input.GetAxisRaw("Mouse Y"));
				case Mouse.NegativeScrollWheel: return Mathf.Max(0f, -Input.GetAxisRaw("Mouse ScrollWheel"));
				case Mouse.PositiveScrollWheel: return Mathf.Max(0f, Input.GetAxisRaw("Mouse ScrollWheel"));
				default: return 0f;
			}
		}


		public override bool Equals(BindingSource other)
		{
			MouseBindingSource mouse = other as MouseBindingSource;
			return !ReferenceEquals(mouse, null) && mouse.Control == Control;
		}

		public override int GetHashCode()
		{
			return Control.GetHashCode();
		}
	}
}
