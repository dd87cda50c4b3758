/*
 * Hides the mouse cursor when a controller becomes the active input device and shows it when a
 * keyboard does.
 */
using InControl;
using UnityEngine;

public class GUICursorController : MonoBehaviour
{
	private void Start()
	{
		InputManager.OnActiveDeviceChanged += ResolveCursorState;
		// The event only reports changes, so the current device is applied once here.
		ResolveCursorState(InputManager.ActiveDevice);
	}

	private void OnDestroy()
	{
		InputManager.OnActiveDeviceChanged -= ResolveCursorState;
	}

	private void ResolveCursorState(InputDevice inputDevice)
	{
		if (inputDevice.IsController())
		{
			CursorUtility.HideCursor();
		}
		else if (inputDevice.IsKeyboard())
		{
			CursorUtility.ShowCursor();
		}
	}
}
