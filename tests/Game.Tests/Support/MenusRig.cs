using System;
using System.IO;
using Host;
using Interface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Tests
{
	/// <summary>
	/// The menus' side of a test: a run of the game up to its main menu, keys pressed as the player
	/// does, and what the menus show (the selected control, which screens are shown).
	/// </summary>
	public static class MenusRig
	{
		/// <summary>
		/// Boots the game (as <see cref="StartRun"/>) and runs it until the main menu is up and its
		/// first screen has faded in.
		/// </summary>
		public static IDisposable BootToMainMenu(Action change = null)
		{
			StartRun run = new StartRun(change);
			Engine.RunUntil(() => StartRun.ActiveScene == MainMenuScene.Name && !Teleporter.Instance.IsLoading, 60, "the main menu");
			Engine.RunUntil(() => Screen("StartPanel").IsShowing || Screen("MainPanel").IsShowing, 5, "the main menu's first panel");
			return run;
		}

		/// <summary>
		/// As <see cref="NewGame"/>, then plays the intro (see <see cref="PastIntro"/>).
		/// </summary>
		public static IDisposable StartSession(Action level = null, Action change = null)
		{
			IDisposable run = NewGame(level, change);
			PastIntro();
			return run;
		}

		/// <summary>
		/// In a new game: runs until the intro (its dialogue, read on with the progress key, then its
		/// sequence) is over, the player free to move, and the tutorial's first part, moving, has begun.
		/// </summary>
		public static void PastIntro()
		{
			QuestsRig.RunReading(() => Tutorial.TutorialIs(Tutorial.TutorialPart.Move, TutorialObjective.ObjectiveStatus.Running) && SaveRun.Playing, 30, "the intro played");
		}

		/// <summary>
		/// Boots the game and starts a new game from the main menu, into its first level, as the
		/// host holds them: the session's bootstrap with the player, the camera and the in-game
		/// interface (the map of the host's areas), and the intro cave with what
		/// <paramref name="level"/> adds to it; <paramref name="change"/> alters the game before it
		/// boots (as <see cref="StartRun"/>'s).
		/// </summary>
		public static IDisposable NewGame(Action level = null, Action change = null)
		{
			IDisposable run = BootToMainMenu(() =>
			{
				if (change != null)
				{
					change();
				}

				EngineHost.RegisterScene(IntroCaveScene.Name, scene =>
				{
					IntroCaveScene.Build(scene);
					if (level != null)
					{
						level();
					}
				});
			});
			Press(KeyCode.Return);
			Press(KeyCode.Return);
			Engine.RunUntil(() => Teleporter.CurrentLevel == IntroCaveScene.Name && !Teleporter.Instance.IsLoading && !LoadingScreen.IsOnLoadingScreen, 20, "the first level, the loading screen gone");
			return run;
		}

		/// <summary>
		/// A point of the intro cave <paramref name="ahead"/> units ahead of where a new game places
		/// the player (the cave's exit is 10 ahead).
		/// </summary>
		public static Vector3 AheadOfSpawn(float ahead)
		{
			return IntroCaveScene.SpawnPosition + new Vector3(0f, 0f, ahead);
		}

		/// <summary>
		/// Whether a game session is going on (the game's Game.SessionStarted: the test's namespace
		/// hides the global type Game).
		/// </summary>
		public static bool SessionStarted
		{
			get { return (bool)typeof(Teleporter).Assembly.GetType("Game").GetProperty("SessionStarted").GetValue(null); }
		}

		/// <summary>Presses a key for one frame and lets the menus answer (a few frames, and their fades).</summary>
		public static void Press(KeyCode key)
		{
			EngineHost.PressKey(key);
			Engine.Run(0.5f);
		}

		/// <summary>The name of the selected control.</summary>
		public static string Selected
		{
			get
			{
				GameObject selected = EventSystem.current.currentSelectedGameObject;
				return selected == null ? null : selected.name;
			}
		}

		/// <summary>The menu screen on the object of that name.</summary>
		public static MenuScreen Screen(string name)
		{
			GameObject screen = GameObject.Find(name);
			return screen == null ? null : screen.GetComponent<MenuScreen>();
		}

		/// <summary>The settings file the game writes.</summary>
		public static string ConfigPath
		{
			get { return Path.Combine(Paths.ConfigFolder, "config.ini"); }
		}

		/// <summary>The settings file's text.</summary>
		public static string ConfigText
		{
			get { return File.ReadAllText(ConfigPath); }
		}
	}
}
