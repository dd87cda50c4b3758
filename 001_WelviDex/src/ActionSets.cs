/*
 * Builds default InControl bindings for three player action sets, for character, interface and
 * camera, and keeps them in a dictionary keyed by each set's runtime type so callers can fetch
 * them with GetSet<T>. Init runs from the static constructor, or lazily from the Sets getter,
 * whichever first finds init false. It creates a fresh dictionary, fills it through the three
 * Init*Set methods and then sets init. Each Init*Set method creates a set, attaches gamepad,
 * keyboard or mouse bindings through the two Bind overloads, and stores the set through Assign.
 */
using System;
using System.Collections.Generic;
using WelviDex;
using WelviDex.Logger;
using InControl;

public static class ActionSets
{
	/// <summary>
	/// Holds one set per concrete type, because Assign overwrites any entry that already has the
	/// same type.
	/// </summary>
	private static Dictionary<Type, PlayerActionSet> sets;

	/// <summary>
	/// Public and writable, so setting it back to false makes the next Sets access rebuild every
	/// set as a new instance.
	/// </summary>
	public static bool init;

	static ActionSets()
	{
		if (!ActionSets.init)
		{
			ActionSets.Init();
		}
	}

	/// <summary>
	/// Every read checks init first, so the dictionary is built before the first caller uses it.
	/// </summary>
	public static Dictionary<Type, PlayerActionSet> Sets
	{
		get
		{
			if (!ActionSets.init)
			{
				ActionSets.Init();
			}
			return ActionSets.sets;
		}
	}

	/// <summary>
	/// init is set only after all three sets are stored, so if any Init*Set throws, the next Sets
	/// access starts over with a new dictionary.
	/// </summary>
	private static void Init()
	{
		ActionSets.sets = new Dictionary<Type, PlayerActionSet>();
		ActionSets.InitCharacterSet();
		ActionSets.InitInterfaceSet();
		ActionSets.InitCameraSet();
		ActionSets.init = true;
	}

	private static void InitCharacterSet()
	{
		CharacterActionSet characterActionSet = new CharacterActionSet();
		// The keyboard layout is read once per Init call; with AZERTY, ZQSD sit on the same
		// physical keys as WASD, so the movement keys change while the stick bindings stay the
		// same.
		if (KeyboardLayout.IsAzertyKeyboard())
		{
			ActionSets.Bind(characterActionSet.Forward, InputControlType.LeftStickUp, new Key[]
			{
				Key.Z
			});
			ActionSets.Bind(characterActionSet.Backward, InputControlType.LeftStickDown, new Key[]
			{
				Key.S
			});
			ActionSets.Bind(characterActionSet.Left, InputControlType.LeftStickLeft, new Key[]
			{
				Key.Q
			});
			ActionSets.Bind(characterActionSet.Right, InputControlType.LeftStickRight, new Key[]
			{
				Key.D
			});
		}
		else
		{
			ActionSets.Bind(characterActionSet.Forward, InputControlType.LeftStickUp, new Key[]
			{
				Key.W
			});
			ActionSets.Bind(characterActionSet.Backward, InputControlType.LeftStickDown, new Key[]
			{
				Key.S
			});
			ActionSets.Bind(characterActionSet.Left, InputControlType.LeftStickLeft, new Key[]
			{
				Key.A
			});
			ActionSets.Bind(characterActionSet.Right, InputControlType.LeftStickRight, new Key[]
			{
				Key.D
			});
		}
		// Some controls are shared: Space drives both Jump and Flap, and E with Action1 drives
		// both Transform and Interact. The consumers of these actions decide which one applies.
		ActionSets.Bind(characterActionSet.Jump, InputControlType.Action1, new Key[]
		{
			Key.Space
		});
		ActionSets.Bind(characterActionSet.Transform, InputControlType.Action1, new Key[]
		{
			Key.E
		});
		ActionSets.Bind(characterActionSet.Interact, InputControlType.Action1, new Key[]
		{
			Key.E
		});
		ActionSets.Bind(characterActionSet.ToggleLantern, InputControlType.Action3, new Key[]
		{
			Key.F
		});
		ActionSets.Bind(characterActionSet.Flap, InputControlType.Action3, new Key[]
		{
			Key.Space
		});
		// An empty key array adds nothing in Bind's loop, so the banks come from the trigger plus
		// the mouse button bound by the next call.
		ActionSets.Bind(characterActionSet.BankLeft, InputControlType.LeftTrigger, new Key[0]);
		ActionSets.Bind(characterActionSet.BankLeft, Mouse.LeftButton);
		ActionSets.Bind(characterActionSet.BankRight, InputControlType.RightTrigger, new Key[0]);
		ActionSets.Bind(characterActionSet.BankRight, Mouse.RightButton);
		ActionSets.Assign(characterActionSet);
	}

	/// <summary>
	/// Builds the interface set with the same layout-dependent movement keys as the character set,
	/// plus menu, pause and right-stick bindings.
	/// </summary>
	private static void InitInterfaceSet()
	{
		InterfaceActionSet interfaceActionSet = new InterfaceActionSet();
		if (KeyboardLayout.IsAzertyKeyboard())
		{
			ActionSets.Bind(interfaceActionSet.Up, InputControlType.LeftStickUp, new Key[]
			{
				Key.Z
			});
			ActionSets.Bind(interfaceActionSet.Down, InputControlType.LeftStickDown, new Key[]
			{
				Key.S
			});
			ActionSets.Bind(interfaceActionSet.Left, InputControlType.LeftStickLeft, new Key[]
			{
				Key.Q
			});
			ActionSets.Bind(interfaceActionSet.Right, InputControlType.LeftStickRight, new Key[]
			{
				Key.D
			});
		}
		else
		{
			ActionSets.Bind(interfaceActionSet.Up, InputControlType.LeftStickUp, new Key[]
			{
				Key.W
			});
			ActionSets.Bind(interfaceActionSet.Down, InputControlType.LeftStickDown, new Key[]
			{
				Key.S
			});
			ActionSets.Bind(interfaceActionSet.Left, InputControlType.LeftStickLeft, new Key[]
			{
				Key.A
			});
			ActionSets.Bind(interfaceActionSet.Right, InputControlType.LeftStickRight, new Key[]
			{
				Key.D
			});
		}
		// Each key becomes its own single-key binding, so Space or Return alone triggers Submit; a
		// combined array would need both keys at once.
		ActionSets.Bind(interfaceActionSet.Submit, InputControlType.Action1, new Key[]
		{
			Key.Space,
			Key.Return
		});
		ActionSets.Bind(interfaceActionSet.Cancel, InputControlType.Action2, new Key[]
		{
			Key.Escape
		});
		ActionSets.Bind(interfaceActionSet.Back, InputControlType.Action2, new Key[]
		{
			Key.Escape
		});
		ActionSets.Bind(interfaceActionSet.ProgressDialogue, InputControlType.Action1, new Key[]
		{
			Key.E
		});
		// The Alt directions come only from the right stick and have no keyboard equivalent.
		ActionSets.Bind(interfaceActionSet.AltUp, InputControlType.RightStickUp, new Key[0]);
		ActionSets.Bind(interfaceActionSet.AltDown, InputControlType.RightStickDown, new Key[0]);
		ActionSets.Bind(interfaceActionSet.AltLeft, InputControlType.RightStickLeft, new Key[0]);
		ActionSets.Bind(interfaceActionSet.AltRight, InputControlType.RightStickRight, new Key[0]);
		ActionSets.Bind(interfaceActionSet.GamePause, InputControlType.Action4, new Key[]
		{
			Key.Tab,
			Key.M
		});
		// Escape is bound to Cancel, Back, SystemPause and LitePause together, so pressing it sets
		// all four actions.
		ActionSets.Bind(interfaceActionSet.SystemPause, InputControlType.Command, new Key[]
		{
			Key.Escape
		});
		ActionSets.Bind(interfaceActionSet.LitePause, InputControlType.Command, new Key[]
		{
			Key.Escape
		});
		ActionSets.Bind(interfaceActionSet.MapFocusPlayer, InputControlType.LeftStickButton, new Key[0]);
		ActionSets.Bind(interfaceActionSet.AccountPick, InputControlType.Action4, new Key[0]);
		ActionSets.Assign(interfaceActionSet);
	}

	/// <summary>
	/// The camera set has no keyboard movement. It uses the right stick and the four mouse axis
	/// directions, and Reset is bound by two calls to the right bumper with LeftShift and to the
	/// left bumper.
	/// </summary>
	private static void InitCameraSet()
	{
		CameraActionSet cameraActionSet = new CameraActionSet();
		ActionSets.Bind(cameraActionSet.Up, InputControlType.RightStickUp, new Key[0]);
		ActionSets.Bind(cameraActionSet.Down, InputControlType.RightStickDown, new Key[0]);
		ActionSets.Bind(cameraActionSet.Left, InputControlType.RightStickLeft, new Key[0]);
		ActionSets.Bind(cameraActionSet.Right, InputControlType.RightStickRight, new Key[0]);
		ActionSets.Bind(cameraActionSet.MouseUp, Mouse.PositiveY);
		ActionSets.Bind(cameraActionSet.MouseDown, Mouse.NegativeY);
		ActionSets.Bind(cameraActionSet.MouseLeft, Mouse.NegativeX);
		ActionSets.Bind(cameraActionSet.MouseRight, Mouse.PositiveX);
		ActionSets.Bind(cameraActionSet.Reset, InputControlType.RightBumper, new Key[]
		{
			Key.LeftShift
		});
		ActionSets.Bind(cameraActionSet.Reset, InputControlType.LeftBumper, new Key[0]);
		ActionSets.Assign(cameraActionSet);
	}

	/// <summary>
	/// Public, so outside code can replace a set built here with its own instance of the same type.
	/// Each call is logged with the set's type.
	/// </summary>
	public static void Assign(PlayerActionSet set)
	{
		WelviDex.Logger.Logger.Log("Assigning: " + set.GetType());
		ActionSets.sets[set.GetType()] = set;
	}

	/// <summary>
	/// Mouse.None means no mouse binding is added.
	/// </summary>
	private static void Bind(PlayerAction action, Mouse mouseControl)
	{
		if (mouseControl == Mouse.None)
		{
			return;
		}
		action.AddDefaultBinding(mouseControl);
	}

	/// <summary>
	/// InputControlType.None skips the gamepad binding. Each key is added as a separate binding, so
	/// any one of the keys triggers the action.
	/// </summary>
	private static void Bind(PlayerAction action, InputControlType type, params Key[] keys)
	{
		if (type != InputControlType.None)
		{
			action.AddDefaultBinding(type);
		}
		foreach (Key key in keys)
		{
			action.AddDefaultBinding(new Key[]
			{
				key
			});
		}
	}

	/// <summary>
	/// Reading Sets builds the sets first if needed. The lookup matches typeof(T) exactly, so it
	/// returns null when no set of that exact type was assigned, even if a derived set is stored.
	/// </summary>
	public static T GetSet<T>() where T : PlayerActionSet
	{
		PlayerActionSet playerActionSet;
		return (!ActionSets.Sets.TryGetValue(typeof(T), out playerActionSet)) ? ((T)((object)null)) : (playerActionSet as T);
	}
}
