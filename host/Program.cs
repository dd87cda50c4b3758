using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The start: does the engine's part (registers the scenes and data the game loads) and runs
	/// the stand-in player loop from the game's first scene, printing the game's log. Standard input
	/// is the keyboard and the window, read from the first frame on: each line names a key pressed
	/// for one frame (the engine's key names, such as Return, Escape, DownArrow), "type TEXT" types
	/// TEXT, "mouse DX DY" moves the mouse by DX, DY pixels for one frame, "unfocus" and "focus" take
	/// the window's focus away and give it back, "wait S" lets S game seconds pass (the boot too).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			EngineHost.LogWriter = Console.Out;
			HostGame.ResetAll();
			HostGame.Register();
			EngineHost.StartGame(HostGame.FirstScene);

			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				Run(line.Trim());
			}

			return 0;
		}

		private static void Run(string line)
		{
			if (line.Length == 0)
			{
				return;
			}

			float[] numbers;
			if (line.StartsWith("wait ", StringComparison.Ordinal))
			{
				if (Numbers(line, 5, 1, out numbers))
				{
					EngineHost.Run(numbers[0]);
				}

				return;
			}

			if (line.StartsWith("type ", StringComparison.Ordinal))
			{
				EngineHost.TypeText(line.Substring(5));
				EngineHost.Step(2);
				return;
			}

			if (line.StartsWith("mouse ", StringComparison.Ordinal))
			{
				if (Numbers(line, 6, 2, out numbers))
				{
					EngineHost.MoveMouse(new Vector2(numbers[0], numbers[1]));
					EngineHost.Step(2);
				}

				return;
			}

			if (line == "unfocus" || line == "focus")
			{
				EngineHost.SetFocus(line == "focus");
				EngineHost.Step(2);
				return;
			}

			KeyCode key;
			if (!Enum.TryParse(line, true, out key))
			{
				Console.WriteLine("host: unknown key " + line);
				return;
			}

			EngineHost.PressKey(key);
			EngineHost.Step(2);
		}

		/// <summary>
		/// Reads the <paramref name="count"/> numbers after the line's first <paramref name="start"/>
		/// characters; prints that the host cannot read the line when they are not there.
		/// </summary>
		private static bool Numbers(string line, int start, int count, out float[] numbers)
		{
			string[] words = line.Substring(start).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			numbers = new float[count];
			bool read = words.Length == count;
			for (int i = 0; read && i < count; i++)
			{
				read = float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]);
			}

			if (!read)
			{
				Console.WriteLine("host: cannot read " + line);
			}

			return read;
		}
	}
}
