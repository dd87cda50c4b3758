/*
 * Describes a desktop keyboard-and-mouse input profile, with every setting made in one
 * parameterless constructor and no other members. The constructor names the device and the three
 * desktop platforms it is declared for, and leaves the joystick name and pattern lists empty. It
 * then fills two mapping tables that pair string handles with binding sources. The button table
 * covers keyboard keys plus the left and right mouse buttons, and the analog table covers the
 * mouse axes and scroll wheel, each split into negative and positive halves.
 */
namespace InControl
{
	/// <summary>
	/// The class has the AutoDiscover attribute and a public parameterless constructor, so code
	/// that finds it by that attribute can create it without passing any setup data.
	/// </summary>
	[AutoDiscover]
	public class GenericKeyboard : UnityInputDeviceProfile
	{
		/// <summary>
		/// The profile has no state beyond the inherited properties assigned here. Once
		/// construction ends, names, platforms, matching lists, device class and both mapping
		/// tables are complete, and no later call is needed to finish it.
		/// </summary>
		public GenericKeyboard()
		{
			// Name and Meta get the same text. Changing one does not change the other, so keep
			// them in step if both are shown or compared.
			Name = "Generic Keyboard";
			// Meta repeats the display name and adds no extra description of the device.
			Meta = "Generic Keyboard";

			// The profile is declared for Windows, OS X and Linux only. Other platforms are not
			// listed, so a new target must be added here by its exact platform string.
			IncludePlatforms = new[]{
				"Windows", "OS X", "Linux"
			};

			// The empty name list gives nothing that a reported joystick name could equal. This
			// profile is never chosen by a joystick name.
			JoystickNames = new string[]{
			};

			// The empty pattern list likewise matches no joystick name, so no connected controller
			// is claimed by this keyboard profile through a regex.
			JoystickRegex = new string[]{
			};

			// A null last-resort pattern means there is no fallback match either. Together with
			// the two empty lists above, the profile has no name-based way to attach to a
			// joystick.
			LastResortRegex = null;

			// The class is Keyboard even though the button table below also binds two mouse
			// buttons and the analog table binds mouse motion. Code that filters by device class
			// will treat those mouse controls as part of the keyboard.
			DeviceClass = InputDeviceClass.Keyboard;
			// The style is Unknown because a keyboard has no controller face layout to report.
			DeviceStyle = InputDeviceStyle.Unknown;

			// Each button entry pairs a handle string with one binding source, and lookups by
			// handle must use the string exactly as written. Most handles equal the key name, but
			// some do not. Digits use "0" to "9" for Key0 to Key9. The control keys use "LeftCtrl"
			// and "RightCtrl" for LeftControl and RightControl. Key.Minus has the handle "Mins",
			// while the keypad minus is "PadMinus". The table ends with two MouseBindingSource
			// entries, so buttons here are not only keys.
			ButtonMappings = new[]{
				new InputControlMapping{
					// Handles are plain case-sensitive strings, so "A" and "a" would be different
					// handles. Each handle appears only once in this table, so a lookup by handle
					// finds a single entry.
					Handle = "A",
					Source = new KeyBindingSource( Key.A )
				},
				new InputControlMapping{
					Handle = "B",
					Source = new KeyBindingSource( Key.B )
				},
				new InputControlMapping{
					Handle = "C",
					Source = new KeyBindingSource( Key.C )
				},
				new InputControlMapping{
					Handle = "D",
					Source = new KeyBindingSource( Key.D )
				},
				new InputControlMapping{
					Handle = "E",
					Source = new KeyBindingSource( Key.E )
				},
				new InputControlMapping{
					Handle = "F",
					Source = new KeyBindingSource( Key.F )
				},
				new InputControlMapping{
					Handle = "G",
					Source = new KeyBindingSource( Key.G )
				},
				new InputControlMapping{
					Handle = "H",
					Source = new KeyBindingSource( Key.H )
				},
				new InputControlMapping{
					Handle = "I",
					Source = new KeyBindingSource( Key.I )
				},
				new InputControlMapping{
					Handle = "J",
					Source = new KeyBindingSource( Key.J )
				},
				new InputControlMapping{
					Handle = "K",
					Source = new KeyBindingSource( Key.K )
				},
				new InputControlMapping{
					Handle = "L",
					Source = new KeyBindingSource( Key.L )
				},
				new InputControlMapping{
					Handle = "M",
					Source = new KeyBindingSource( Key.M )
				},
				new InputControlMapping{
					Handle = "N",
					Source = new KeyBindingSource( Key.N )
				},
				new InputControlMapping{
					Handle = "O",
					Source = new KeyBindingSource( Key.O )
				},
				new InputControlMapping{
					Handle = "P",
					Source = new KeyBindingSource( Key.P )
				},
				new InputControlMapping{
					Handle = "Q",
					Source = new KeyBindingSource( Key.Q )
				},				
				new InputControlMapping{
					Handle = "R",
					Source = new KeyBindingSource( Key.R )
				},				
				new InputControlMapping{
					Handle = "S",
					Source = new KeyBindingSource( Key.S )
				},				
				new InputControlMapping{
					Handle = "T",
					Source = new KeyBindingSource( Key.T )
				},				
				new InputControlMapping{
					Handle = "U",
					Source = new KeyBindingSource( Key.U )
				},				
				new InputControlMapping{
					Handle = "V",
					Source = new KeyBindingSource( Key.V )
				},
				new InputControlMapping{
					Handle = "W",
					Source = new KeyBindingSource( Key.W )
				},
				new InputControlMapping{
					Handle = "X",
					Source = new KeyBindingSource( Key.X )
				},
				new InputControlMapping{
					Handle = "Y",
					Source = new KeyBindingSource( Key.Y )
				},
				new InputControlMapping{
					Handle = "Z",
					Source = new KeyBindingSource( Key.Z )
				},
				
				
				new InputControlMapping{
					Handle = "0",
					Source = new KeyBindingSource( Key.Key0 )
				},
				new InputControlMapping{
					Handle = "1",
					Source = new KeyBindingSource( Key.Key1 )
				},
				new InputControlMapping{
					Handle = "2",
					Source = new KeyBindingSource( Key.Key2 )
				},
				new InputControlMapping{
					Handle = "3",
					Source = new KeyBindingSource( Key.Key3 )
				},
				new InputControlMapping{
					Handle = "4",
					Source = new KeyBindingSource( Key.Key4 )
				},
				new InputControlMapping{
					Handle = "5",
					Source = new KeyBindingSource( Key.Key5 )
				},
				new InputControlMapping{
					Handle = "6",
					Source = new KeyBindingSource( Key.Key6 )
				},
				new InputControlMapping{
					Handle = "7",
					Source = new KeyBindingSource( Key.Key7 )
				},
				new InputControlMapping{
					Handle = "8",
					Source = new KeyBindingSource( Key.Key8 )
				},
				new InputControlMapping{
					Handle = "9",
					Source = new KeyBindingSource( Key.Key9 )
				},
				
				
				new InputControlMapping{
					Handle = "F1",
					Source = new KeyBindingSource( Key.F1 )
				},
				new InputControlMapping{
					Handle = "F2",
					Source = new KeyBindingSource( Key.F2 )
				},
				new InputControlMapping{
					Handle = "F3",
					Source = new KeyBindingSource( Key.F3 )
				},
				new InputControlMapping{
					Handle = "F4",
					Source = new KeyBindingSource( Key.F4 )
				},
				new InputControlMapping{
					Handle = "F5",
					Source = new KeyBindingSource( Key.F5 )
				},
				new InputControlMapping{
					Handle = "F6",
					Source = new KeyBindingSource( Key.F6 )
				},
				new InputControlMapping{
					Handle = "F7",
					Source = new KeyBindingSource( Key.F7 )
				},
				new InputControlMapping{
					Handle = "F8",
					Source = new KeyBindingSource( Key.F8 )
				},
				new InputControlMapping{
					Handle = "F9",
					Source = new KeyBindingSource( Key.F9 )
				},
				new InputControlMapping{
					Handle = "F10",
					Source = new KeyBindingSource( Key.F10 )
				},
				new InputControlMapping{
					Handle = "F11",
					Source = new KeyBindingSource( Key.F11 )
				},
				new InputControlMapping{
					Handle = "F12",
					Source = new KeyBindingSource( Key.F12 )
				},
				
				
				new InputControlMapping{
					Handle = "Pad0",
					Source = new KeyBindingSource( Key.Pad0 )
				},
				new InputControlMapping{
					Handle = "Pad1",
					Source = new KeyBindingSource( Key.Pad1 )
				},
				new InputControlMapping{
					Handle = "Pad2",
					Source = new KeyBindingSource( Key.Pad2 )
				},
				new InputControlMapping{
					Handle = "Pad3",
					Source = new KeyBindingSource( Key.Pad3 )
				},
				new InputControlMapping{
					Handle = "Pad4",
					Source = new KeyBindingSource( Key.Pad4 )
				},
				new InputControlMapping{
					Handle = "Pad5",
					Source = new KeyBindingSource( Key.Pad5 )
				},
				new InputControlMapping{
					Handle = "Pad6",
					Source = new KeyBindingSource( Key.Pad6 )
				},
				new InputControlMapping{
					Handle = "Pad7",
					Source = new KeyBindingSource( Key.Pad7 )
				},
				new InputControlMapping{
					Handle = "Pad8",
					Source = new KeyBindingSource( Key.Pad8 )
				},
				new InputControlMapping{
					Handle = "Pad9",
					Source = new KeyBindingSource( Key.Pad9 )
				},
				new InputControlMapping{
					Handle = "Numlock",
					Source = new KeyBindingSource( Key.Numlock )
				},
				new InputControlMapping{
					Handle = "PadDivide",
					Source = new KeyBindingSource( Key.PadDivide )
				},
				new InputControlMapping{
					Handle = "PadMultiply",
					Source = new KeyBindingSource( Key.PadMultiply )
				},
				new InputControlMapping{
					Handle = "PadMinus",
					Source = new KeyBindingSource( Key.PadMinus )
				},
				new InputControlMapping{
					Handle = "PadPlus",
					Source = new KeyBindingSource( Key.PadPlus )
				},
				new InputControlMapping{
					Handle = "PadEnter",
					Source = new KeyBindingSource( Key.PadEnter )
				},
				new InputControlMapping{
					Handle = "PadPeriod",
					Source = new KeyBindingSource( Key.PadPeriod )
				},
				
				
				new InputControlMapping{
					Handle = "UpArrow",
					Source = new KeyBindingSource( Key.UpArrow )
				},
				new InputControlMapping{
					Handle = "DownArrow",
					Source = new KeyBindingSource( Key.DownArrow )
				},
				new InputControlMapping{
					Handle = "LeftArrow",
					Source = new KeyBindingSource( Key.LeftArrow )
				},
				new InputControlMapping{
					Handle = "RightArrow",
					Source = new KeyBindingSource( Key.RightArrow )
				},
				new InputControlMapping{
					Handle = "Space",
					Source = new KeyBindingSource( Key.Space )
				},
				new InputControlMapping{
					Handle = "Escape",
					Source = new KeyBindingSource( Key.Escape )	
				},				
				new InputControlMapping{
					Handle = "Return",
					Source = new KeyBindingSource( Key.Return )	
				},				
				new InputControlMapping{
					Handle = "Backspace",
					Source = new KeyBindingSource( Key.Backspace )
				},
				new InputControlMapping{
					Handle = "Backquote",
					Source = new KeyBindingSource( Key.Backquote )
				},
				new InputControlMapping{
					Handle = "Mins",
					Source = new KeyBindingSource( Key.Minus )
				},
				new InputControlMapping{
					Handle = "Backslash",
					Source = new KeyBindingSource( Key.Backslash )
				},
				new InputControlMapping{
					Handle = "Tab",
					Source = new KeyBindingSource( Key.Tab )
				},
				new InputControlMapping{
					Handle = "LeftBracket",
					Source = new KeyBindingSource( Key.LeftBracket )
				},
				new InputControlMapping{
					Handle = "RightBracket",
					Source = new KeyBindingSource( Key.RightBracket )
				},
				new InputControlMapping{
					Handle = "Semicolon",
					Source = new KeyBindingSource( Key.Semicolon )
				},
				new InputControlMapping{
					Handle = "Quote",
					Source = new KeyBindingSource( Key.Quote )
				},
				new InputControlMapping{
					Handle = "Comma",
					Source = new KeyBindingSource( Key.Comma )
				},
				new InputControlMapping{
					Handle = "Period",
					Source = new KeyBindingSource( Key.Period )
				},
				new InputControlMapping{
					Handle = "Slash",
					Source = new KeyBindingSource( Key.Slash )
				},
				new InputControlMapping{
					Handle = "Insert",
					Source = new KeyBindingSource( Key.Insert )
				},
				new InputControlMapping{
					Handle = "Delete",
					Source = new KeyBindingSource( Key.Delete )
				},
				new InputControlMapping{
					Handle = "Home",
					Source = new KeyBindingSource( Key.Home )
				},
				new InputControlMapping{
					Handle = "End",
					Source = new KeyBindingSource( Key.End )
				},
				new InputControlMapping{
					Handle = "PageUp",
					Source = new KeyBindingSource( Key.PageUp )
				},
				new InputControlMapping{
					Handle = "PageDown",
					Source = new KeyBindingSource( Key.PageDown )
				},
				
				
				new InputControlMapping{
					Handle = "Alt",
					Source = new KeyBindingSource( Key.Alt )
				},
				new InputControlMapping{
					Handle = "Control",
					Source = new KeyBindingSource( Key.Control )
				},
				new InputControlMapping{
					Handle = "Shift",
					Source = new KeyBindingSource( Key.Shift )
				},
				new InputControlMapping{
					Handle = "Command",
					Source = new KeyBindingSource( Key.Command )
				},
				
				new InputControlMapping{
					Handle = "LeftCtrl",
					Source = new KeyBindingSource( Key.LeftControl )
				},
				new InputControlMapping{
					Handle = "RightCtrl",
					Source = new KeyBindingSource( Key.RightControl )
				},
				new InputControlMapping{
					Handle = "LeftShift",
					Source = new KeyBindingSource( Key.LeftShift )
				},
				new InputControlMapping{
					Handle = "RightShift",
					Source = new KeyBindingSource( Key.RightShift )
				},
				new InputControlMapping{
					Handle = "LeftAlt",
					Source = new KeyBindingSource( Key.LeftAlt )
				},
				new InputControlMapping{
					Handle = "RightAlt",
					Source = new KeyBindingSource( Key.RightAlt )
				},
				new InputControlMapping{
					Handle = "LeftCommand",
					Source = new KeyBindingSource( Key.LeftCommand )
				},
				new InputControlMapping{
					Handle = "RightCommand",
					Source = new KeyBindingSource( Key.RightCommand )
				},

				new InputControlMapping {
					Handle = "LeftMouseButton",
					Source = new MouseBindingSource(Mouse.LeftButton)
				},

				new InputControlMapping {
					Handle = "RightMouseButton",
					Source = new MouseBindingSource(Mouse.RightButton)
				}

			};

			// The analog table holds only the mouse, not keys. It has six entries: X, Y and the
			// scroll wheel, each given as a separate negative and a separate positive half.
			AnalogMappings = new[]{
				new InputControlMapping{
					// Each axis is split in two, so one direction of movement feeds one handle and
					// the opposite direction feeds the other. A consumer wanting a signed value
					// would combine the pair, for example Positive X minus Negative X. Removing
					// either half of a pair leaves that axis readable in one direction only.
					Handle = "Mouse Negative X",
					Source = new MouseBindingSource( Mouse.NegativeX )
				},
				new InputControlMapping{
					Handle = "Mouse Positive X",
					Source = new MouseBindingSource( Mouse.PositiveX )
				},
				new InputControlMapping{
					Handle = "Mouse Negative Y",
					Source = new MouseBindingSource( Mouse.NegativeY )
				},
				new InputControlMapping{
					Handle = "Mouse Positive Y",
					Source = new MouseBindingSource( Mouse.PositiveY )
				},
				new InputControlMapping{
					Handle = "Mouse Negative ScrollWheel",
					Source = new MouseBindingSource( Mouse.NegativeScrollWheel )
				},
				new InputControlMapping{
					Handle = "Mouse Positive ScrollWheel",
					Source = new MouseBindingSource( Mouse.PositiveScrollWheel )
				}
			};
		}
	}
}
