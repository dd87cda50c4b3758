// Stand-in for InControl: listens for the next mouse button pressed.
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// Waits until no mouse button is held, then for one to be pressed and let go: that button
	/// becomes the binding.
	/// </summary>
	internal sealed class MouseBindingSourceListener : BindingSourceListener
	{
		private Mouse detectFound;
		private int detectPhase;

		public void Reset()
		{
			detectFound = Mouse.None;
			detectPhase = 0;
		}

		public BindingSource Listen(BindingListenOptions listenOptions, InputDevice device)
		{
			if (!listenOptions.IncludeMouseButtons)
			{
				return null;
			}

			if (detectPhase == 2 && detectFound != Mouse.None && !IsHeld(detectFound))
			{
				BindingSource binding = new MouseBindingSource(detectFound);
				Reset();
				return binding;
			}

			Mouse pressed = IsHeld(Mouse.LeftButton) ? Mouse.LeftButton : IsHeld(Mouse.RightButton) ? Mouse.RightButton : Mouse.None;
			if (pressed != Mouse.None)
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

		private static bool IsHeld(Mouse button)
		{
			return Input.GetMouseButton(button == Mouse.LeftButton ? 0 : 1);
		}
	}
}
