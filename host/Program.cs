using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// The start: does the engine's part (registers the scenes and data the game loads) and runs
	/// the stand-in player loop from the game's first scene, printing the game's log. Standard input
	/// is the keyboard: each line names a key pressed for one frame (the engine's key names, such as
	/// Return, Escape, DownArrow), "wait S" lets S game seconds pass.
	/// </summary>
	public static class Program
	{
		/// <summary>Game seconds the boot may take to reach the main menu before input is read.</summary>
		private const float BootSeconds = 60f;

		public static int Main(string[] args)
		{
			EngineHost.LogWriter = Console.Out;
			HostGame.ResetAll();
			HostGame.Register();
			EngineHost.StartGame(HostGame.FirstScene);
			// The menu takes input once the level load is over and its event system has selected.
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "mainmenu" && !Teleporter.Instance.IsLoading, BootSeconds);
			EngineHost.Step(2);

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

			if (line.StartsWith("wait ", StringComparison.Ordinal))
			{
				EngineHost.Run(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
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
	}
}
