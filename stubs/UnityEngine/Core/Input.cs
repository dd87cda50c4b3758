// Part of the engine stand-in (UnityEngine): the legacy input: keys, mouse buttons, mouse moves and
// typed text as the host or a test sets them (see EngineHost).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keyboard, mouse and axis state for this frame.
	/// </summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pressNext = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static string typeNext = string.Empty;
		private static Vector2 mouseNext;

		/// <summary>What "Mouse X" and "Mouse Y" read for a pixel moved (the engine's default input settings).</summary>
		private const float MouseSensitivity = 0.1f;

		public static Vector3 mousePosition { get; internal set; }

		public static Vector2 mouseScrollDelta { get; internal set; }

		/// <summary>The characters typed this frame.</summary>
		public static string inputString { get; private set; } = string.Empty;

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(KeyFromName(name));
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		/// <summary>
		/// Only "Mouse X" and "Mouse Y" are ever filled, so "Horizontal" reads 0 even with an arrow
		/// held. An unknown name gives 0 here, unlike Unity, which throws an ArgumentException.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		/// <summary>The key an input name means ("a", "4", "space", "left shift", "joystick button 1", ...).</summary>
		internal static KeyCode KeyFromName(string name)
		{
			string n = name.Trim().ToLowerInvariant();
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z')
			{
				return KeyCode.A + (n[0] - 'a');
			}

			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9')
			{
				return KeyCode.Alpha0 + (n[0] - '0');
			}

			switch (n)
			{
				case "space": return KeyCode.Space;
				case "return": case "enter": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "tab": return KeyCode.Tab;
				case "backspace": return KeyCode.Backspace;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "left shift": return KeyCode.LeftShift;
				case "right shift": return KeyCode.RightShift;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
				case "left alt": return KeyCode.LeftAlt;
				case "right alt": return KeyCode.RightAlt;
			}

			if (n.StartsWith("joystick button "))
			{
				return KeyCode.JoystickButton0 + int.Parse(n.Substring(16));
			}

			if (n.StartsWith("f") && n.Length > 1 && char.IsDigit(n[1]))
			{
				return KeyCode.F1 + (int.Parse(n.Substring(1)) - 1);
			}

			KeyCode parsed;
			if (Enum.TryParse(name, true, out parsed))
			{
				return parsed;
			}

			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// ----- The host's side -----

		internal static void Press(KeyCode key)
		{
			pressNext.Add(key);
			releaseNext.Add(key);
		}

		internal static void Hold(KeyCode key)
		{
			pressNext.Add(key);
			releaseNext.Remove(key);
		}

		internal static void Release(KeyCode key)
		{
			releaseNext.Add(key);
		}

		internal static void Type(string text)
		{
			typeNext += text;
		}

		internal static void MoveMouse(Vector2 delta)
		{
			mouseNext += delta;
		}

		/// <summary>Applies the presses, releases and mouse moves the host asked for since the last frame.</summary>
		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			foreach (KeyCode key in new List<KeyCode>(held))
			{
				if (releaseNext.Contains(key) && !pressNext.Contains(key))
				{
					held.Remove(key);
					up.Add(key);
					releaseNext.Remove(key);
				}
			}

			foreach (KeyCode key in pressNext)
			{
				if (held.Add(key))
				{
					down.Add(key);
				}
			}

			pressNext.Clear();
			inputString = typeNext;
			typeNext = string.Empty;
			mouseScrollDelta = Vector2.zero;
			mousePosition += (Vector3)mouseNext;
			axes["Mouse X"] = mouseNext.x * MouseSensitivity;
			axes["Mouse Y"] = mouseNext.y * MouseSensitivity;
			mouseNext = Vector2.zero;
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			pressNext.Clear();
			releaseNext.Clear();
			axes.Clear();
			typeNext = string.Empty;
			mouseNext = Vector2.zero;
			inputString = string.Empty;
			mousePosition = Vector3.zero;
			mouseScrollDelta = Vector2.zero;
		}
	}
}
