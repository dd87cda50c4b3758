/*
 * Picks the sprite that shows which input triggers a player action on the active InControl device.
 * GetResourceSet chooses a sprite set by device class and style. GetSpriteForAction walks the
 * action's bindings and keeps only those that fit the device: key bindings for keyboard or mouse,
 * device bindings otherwise. It looks up the first match in that set, or the second match when alt
 * is set. Any failure along the way falls back to the Default sprite.
 */
using InControl;
using System.Collections.Generic;
using UnityEngine;

public class GUIResources
{
    /// <summary>
    /// Builds a new SpriteResource on each access, so its lazy sprite cache isn't kept between
    /// calls.
    /// </summary>
    protected static SpriteResource Default
    {
        get
        {
            return new SpriteResource("Keyboard & Mouse/Keyboard_White_Question");
        }
    }
	
    public static Sprite GetSpriteForAction(PlayerAction action, bool alt = false)
    {
        // A missing action, or one without bindings, has nothing to show, so the fallback is
        // returned.
        if (action == null || action.Bindings.Count == 0)
        {
            return Default.Sprite;
        }

        InputDevice device = InputManager.ActiveDevice;
        bool keyboard = device.IsKeyboard() || device.IsMouse();
        ResourceSet resourceSet = GetResourceSet(device);

        // Alt mode shows the second binding that suits the device. Example: an action bound to
        // Space, then a gamepad button, then E shows E on a keyboard, because the filtered list is
        // Space, E.
        if (alt)
        {
            List<BindingSource> list = new List<BindingSource>();
            for (int i = 0; i < action.Bindings.Count; i++)
            {
                BindingSource bindingSource = action.Bindings[i];
                if (bindingSource == null)
                {
                    continue;
                }
                if (keyboard)
                {
                    KeyBindingSource keyBindingSource = bindingSource as KeyBindingSource;
                    if (keyBindingSource == null)
                    {
                        continue;
                    }
                    list.Add(bindingSource);
                }
                else
                {
                    DeviceBindingSource deviceBindingSource = bindingSource as DeviceBindingSource;
                    if (deviceBindingSource == null)
                    {
                        continue;
                    }
                    list.Add(bindingSource);
                }
            }
            // Fewer than two suitable bindings means there is no alternate to show.
            if (list.Count < 2) { return Default.Sprite; }
            if (keyboard)
            {
                KeyBindingSource keyBindingSource = list[1] as KeyBindingSource;
                KeyResourceSet keySet = resourceSet as KeyResourceSet;
                if (keyBindingSource == null || keySet == null) { return Default.Sprite; }
                return GetSpriteForKeyboard(keySet, keyBindingSource);
            }
            else
            {
                DeviceBindingSource deviceBindingSource = list[1] as DeviceBindingSource;
                DeviceResourceSet deviceSet = resourceSet as DeviceResourceSet;
                if (deviceBindingSource == null || deviceSet == null) { return Default.Sprite; }
                return GetSpriteForController(deviceSet, deviceBindingSource);
            }
        }

        // Default mode returns on the first suitable binding. Null or mismatched bindings, and a
        // resource set of the wrong kind, are skipped.
        for (int j = 0; j < action.Bindings.Count; j++)
        {
            BindingSource bindingSource = action.Bindings[j];
            if (bindingSource == null)
            {
                continue;
            }
            if (keyboard)
            {
                KeyBindingSource keyBindingSource = bindingSource as KeyBindingSource;
                KeyResourceSet keySet = resourceSet as KeyResourceSet;
                if (keyBindingSource == null || keySet == null) { continue; }
                return GetSpriteForKeyboard(keySet, keyBindingSource);
            }
            else
            {
                DeviceBindingSource deviceBindingSource = bindingSource as DeviceBindingSource;
                DeviceResourceSet deviceSet = resourceSet as DeviceResourceSet;
                if (deviceBindingSource == null || deviceSet == null) { continue; }
                return GetSpriteForController(deviceSet, deviceBindingSource);
            }
        }
        return Default.Sprite;
    }

    /// <summary>
    /// Keyboard and mouse share one set. Xbox 360, Xbox One and Steam controllers share the Xbox
    /// set, and PlayStation 4 gets its own. Any other controller style or device class gets the
    /// empty default set, whose lookups all return the fallback.
    /// </summary>
    public static ResourceSet GetResourceSet(InputDevice device)
    {
        if (device.DeviceClass == InputDeviceClass.Keyboard ||
            device.DeviceClass == InputDeviceClass.Mouse)
        {
            return keyboardMouseSet;
        }
        if (device.DeviceClass == InputDeviceClass.Controller)
        {
            if (device.DeviceStyle == InputDeviceStyle.Xbox360 ||
                device.DeviceStyle == InputDeviceStyle.XboxOne ||
                device.DeviceStyle == InputDeviceStyle.Steam)
            {
                return xboxSet;
            }
            if (device.DeviceStyle == InputDeviceStyle.PlayStation4)
            {
                return playstationSet;
            }
        }
        return defaultSet;
    }

    public static Sprite GetSpriteForControlType(InputControlType type)
    {
        InputDevice device = InputManager.ActiveDevice;
        // Keyboard devices get the fallback, since this method only maps controller control types.
        if (InputExtensions.IsKeyboard(device))
        {
            return Default.Sprite;
        }
        if (InputExtensions.IsController(device))
        {
            return GetSpriteForController(GetResourceSet(device) as DeviceResourceSet, type);
        }
        return Default.Sprite;
    }

    /// <summary>
    /// Built once when the class is first used and shared by all calls.
    /// </summary>
    private static ResourceSet keyboardMouseSet = new KeyboardMouseResourceSet();
    private static ResourceSet xboxSet = new XboxOneSpriteSet();
    private static ResourceSet playstationSet = new Playstation4SpriteSet();
    private static ResourceSet defaultSet = new DefaultSpriteSet();
	
	private static Sprite GetSpriteForKeyboard(KeyResourceSet keySet, KeyBindingSource source)
	{
		// Only the key at index 0 of the binding's key combination is drawn; any other keys in it
		// are ignored.
		Key key = source.Control.Get(0);
		return keySet.Get(key).Sprite;
	}

	private static Sprite GetSpriteForController(DeviceResourceSet deviceSet, DeviceBindingSource source)
	{
		return deviceSet.Get(source.Control).Sprite;
	}

    private static Sprite GetSpriteForController(DeviceResourceSet deviceSet, InputControlType type)
    {
        return deviceSet.Get(type).Sprite;
    }
}
