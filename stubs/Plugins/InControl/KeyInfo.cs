// Stand-in for InControl: what each key means on the engine's keyboard (its key codes and its name).
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// The engine key codes and the display name of each <see cref="Key"/>.
	/// </summary>
	internal static class KeyInfo
	{
		private static readonly Dictionary<Key, KeyCode[]> codes = new Dictionary<Key, KeyCode[]>();
		private static readonly Dictionary<Key, string> names = new Dictionary<Key, string>();

		/// <summary>Every key but <see cref="Key.None"/>, in the enum's order.</summary>
		internal static readonly Key[] AllKeys;

		static KeyInfo()
		{
			Add(Key.Shift, "Shift", KeyCode.LeftShift, KeyCode.RightShift);
			Add(Key.Alt, "Alt", KeyCode.LeftAlt, KeyCode.RightAlt, KeyCode.AltGr);
			Add(Key.Command, "Command", KeyCode.LeftCommand, KeyCode.RightCommand, KeyCode.LeftWindows, KeyCode.RightWindows);
			Add(Key.Control, "Control", KeyCode.LeftControl, KeyCode.RightControl);
			Add(Key.LeftShift, "Left Shift", KeyCode.LeftShift);
			Add(Key.LeftAlt, "Left Alt", KeyCode.LeftAlt);
			Add(Key.LeftCommand, "Left Command", KeyCode.LeftCommand, KeyCode.LeftWindows);
			Add(Key.LeftControl, "Left Control", KeyCode.LeftControl);
			Add(Key.RightShift, "Right Shift", KeyCode.RightShift);
			Add(Key.RightAlt, "Right Alt", KeyCode.RightAlt, KeyCode.AltGr);
			Add(Key.RightCommand, "Right Command", KeyCode.RightCommand, KeyCode.RightWindows);
			Add(Key.RightControl, "Right Control", KeyCode.RightControl);
			Add(Key.Escape, "Escape", KeyCode.Escape);
			for (int i = 0; i < 12; i++)
			{
				Add(Key.F1 + i, "F" + (i + 1), KeyCode.F1 + i);
			}

			for (int i = 0; i < 10; i++)
			{
				Add(Key.Key0 + i, i.ToString(), KeyCode.Alpha0 + i);
				Add(Key.Pad0 + i, "Num " + i, KeyCode.Keypad0 + i);
			}

			for (int i = 0; i < 26; i++)
			{
				Add(Key.A + i, ((char)('A' + i)).ToString(), KeyCode.A + i);
			}

			Add(Key.Backquote, "Backquote", KeyCode.BackQuote);
			Add(Key.Minus, "Minus", KeyCode.Minus);
			Add(Key.Backspace, "Backspace", KeyCode.Backspace);
			Add(Key.Tab, "Tab", KeyCode.Tab);
			Add(Key.LeftBracket, "Left Bracket", KeyCode.LeftBracket);
			Add(Key.RightBracket, "Right Bracket", KeyCode.RightBracket);
			Add(Key.Backslash, "Backslash", KeyCode.Backslash);
			Add(Key.Semicolon, "Semicolon", KeyCode.Semicolon);
			Add(Key.Quote, "Quote", KeyCode.Quote);
			Add(Key.Return, "Return", KeyCode.Return);
			Add(Key.Comma, "Comma", KeyCode.Comma);
			Add(Key.Period, "Period", KeyCode.Period);
			Add(Key.Slash, "Slash", KeyCode.Slash);
			Add(Key.Space, "Space", KeyCode.Space);
			Add(Key.Insert, "Insert", KeyCode.Insert);
			Add(Key.Delete, "Delete", KeyCode.Delete);
			Add(Key.Home, "Home", KeyCode.Home);
			Add(Key.End, "End", KeyCode.End);
			Add(Key.PageUp, "Page Up", KeyCode.PageUp);
			Add(Key.PageDown, "Page Down", KeyCode.PageDown);
			Add(Key.LeftArrow, "Left Arrow", KeyCode.LeftArrow);
			Add(Key.RightArrow, "Right Arrow", KeyCode.RightArrow);
			Add(Key.UpArrow, "Up Arrow", KeyCode.UpArrow);
			Add(Key.DownArrow, "Down Arrow", KeyCode.DownArrow);
			Add(Key.Numlock, "Num Lock", KeyCode.Numlock);
			Add(Key.PadDivide, "Num Divide", KeyCode.KeypadDivide);
			Add(Key.PadMultiply, "Num Multiply", KeyCode.KeypadMultiply);
			Add(Key.PadMinus, "Num Minus", KeyCode.KeypadMinus);
			Add(Key.PadPlus, "Num Plus", KeyCode.KeypadPlus);
			Add(Key.PadEnter, "Num Enter", KeyCode.KeypadEnter);
			Add(Key.PadPeriod, "Num Period", KeyCode.KeypadPeriod);

			List<Key> all = new List<Key>(codes.Keys);
			all.Sort();
			AllKeys = all.ToArray();
		}

		private static void Add(Key key, string name, params KeyCode[] keyCodes)
		{
			codes[key] = keyCodes;
			names[key] = name;
		}

		/// <summary>Whether the key (either of its key codes) is held this frame.</summary>
		internal static bool IsPressed(Key key)
		{
			KeyCode[] keyCodes;
			if (!codes.TryGetValue(key, out keyCodes))
			{
				return false;
			}

			foreach (KeyCode code in keyCodes)
			{
				if (Input.GetKey(code))
				{
					return true;
				}
			}

			return false;
		}

		internal static string Name(Key key)
		{
			string name;
			return names.TryGetValue(key, out name) ? name : key.ToString();
		}

		/// <summary>A modifier that stands for either side (Shift, Alt, Command, Control).</summary>
		internal static bool IsGenericModifier(Key key)
		{
			return key == Key.Shift || key == Key.Alt || key == Key.Command || key == Key.Control;
		}

		/// <summary>A modifier of one side (Left Shift ... Right Control).</summary>
		internal static bool IsSidedModifier(Key key)
		{
			return key >= Key.LeftShift && key <= Key.RightControl;
		}
	}
}
