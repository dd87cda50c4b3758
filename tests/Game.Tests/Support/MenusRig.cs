using System;
using System.IO;
using System.Reflection;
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
		/// Boots the game (as <see cref="StartRun"/>) with the game's input sets made afresh, and
		/// runs it until the main menu is up and its first screen has faded in.
		/// </summary>
		public static IDisposable BootToMainMenu(Action change = null)
		{
			ActionSets.init = false;
			Run run = new Run(new StartRun(change));
			Engine.RunUntil(() => StartRun.ActiveScene == MainMenuScene.Name && !Teleporter.Instance.IsLoading, 60, "the main menu");
			Engine.RunUntil(() => Screen("StartPanel").IsShowing || Screen("MainPanel").IsShowing, 5, "the main menu's first panel");
			return run;
		}

		/// <summary>
		/// Boots the game and starts a new game from the main menu, into its first level, as the
		/// host holds them: the session's bootstrap with the player, the camera and the in-game
		/// interface (the map of the host's areas), and the intro cave with what
		/// <paramref name="level"/> adds to it.
		/// </summary>
		public static IDisposable StartSession(Action level = null)
		{
			IDisposable run = BootToMainMenu(() =>
			{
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

		/// <summary>
		/// Forgets that the game quit: each singleton keeps, for the rest of the process, that the
		/// application began to quit (and then answers no instance), which a later boot trips on.
		/// </summary>
		public static void ForgetQuit()
		{
			foreach (Type type in typeof(PauseHandler).Assembly.GetTypes())
			{
				Type baseType = type.BaseType;
				if (baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(Singleton<>))
				{
					baseType.GetField("quitting", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
				}
			}
		}

		/// <summary>
		/// A run of the game that, once over, also forgets what a session leaves in the game's
		/// static fields and a later run would trip on: the screen fade (its overlay torn down with
		/// the engine) and that a session is going on.
		/// </summary>
		private sealed class Run : IDisposable
		{
			private readonly StartRun run;

			public Run(StartRun run)
			{
				this.run = run;
			}

			public void Dispose()
			{
				run.Dispose();
				typeof(ScreenFade).GetField("defaultFade", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				typeof(Teleporter).Assembly.GetType("Game").GetField("isInSession", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			}
		}

		/// <summary>The settings file the game writes.</summary>
		public static string ConfigPath
		{
			get { return Path.Combine(StartRun.DataHome, Application.companyName, "Aer", "config.ini"); }
		}

		/// <summary>The settings file's text.</summary>
		public static string ConfigText
		{
			get { return File.ReadAllText(ConfigPath); }
		}
	}
}
