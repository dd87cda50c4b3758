/*
 * Extension helpers that test an InControl device's DeviceClass for keyboard, controller or mouse;
 * each returns true only on an exact match.
 */
using UnityEngine;
using InControl;

public static class InputExtensions {
	public static bool IsKeyboard(this InputDevice device){
		 return device.DeviceClass == InputDeviceClass.Keyboard;
	}

	public static bool IsController(this InputDevice device){
		return device.DeviceClass == InputDeviceClass.Controller;
	}

	public static bool IsMouse(this InputDevice device){
		return device.DeviceClass == InputDeviceClass.Mouse;
	}
}
