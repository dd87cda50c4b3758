using System.Collections.Generic;
using System.IO;
using Galaxy.Api;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Tests
{
	/// <summary>
	/// Steps of a run of the host's game that the save tests share: the main menu reached, a new
	/// game played out of the intro cave into the overworld, a level being played (loaded, the
	/// player placed and free to move), the save file and the save read back from it.
	/// </summary>
	public static class SaveRun
	{
		/// <summary>The save file the game's storage writes.</summary>
		public static string SaveFile
		{
			get { return Path.Combine(GalaxyHost.StorageFolder, "aersave.fks"); }
		}

		/// <summary>A level is active, its loading over and the player free to move.</summary>
		public static bool Playing
		{
			get
			{
				Teleporter teleporter = Teleporter.Instance;
				return StartRun.ActiveScene == Teleporter.CurrentLevel && !teleporter.IsLoading && !teleporter.IsTransitioning
					&& !LoadingScreen.IsOnLoadingScreen && global::Player.Instance != null && global::Player.Instance.AllowInput;
			}
		}

		/// <summary>The name of the UI's selected object ("" when none).</summary>
		public static string Selected
		{
			get
			{
				GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
				return selected != null ? selected.name : string.Empty;
			}
		}

		/// <summary>
		/// Runs the boot until the main menu is up and idle, past its "press any button" panel if
		/// it has one, with a button of its main panel selected.
		/// </summary>
		public static void ToMainMenu()
		{
			Engine.RunUntil(() => StartRun.ActiveScene == MainMenuScene.Name && !Teleporter.Instance.IsLoading, 60, "the main menu");
			EngineHost.Step(2);
			if (GameObject.Find("StartPanel") != null)
			{
				Engine.RunUntil(() => GameObject.Find("StartPanel").GetComponent<CanvasGroup>().alpha == 1f, 5, "the start panel");
				EngineHost.PressKey(KeyCode.Return);
			}

			Engine.RunUntil(() => Selected == "NewGame" || Selected == "Continue", 5, "the main panel");
			EngineHost.Step(2);
		}

		/// <summary>On the main menu: moves the selection to the button named <paramref name="button"/> and presses it.</summary>
		public static void Choose(string button)
		{
			foreach (KeyCode key in new[] { KeyCode.DownArrow, KeyCode.UpArrow })
			{
				for (int i = 0; i < 4 && Selected != button; i++)
				{
					EngineHost.PressKey(key);
					EngineHost.Step(2);
				}
			}

			Xunit.Assert.Equal(button, Selected);
			EngineHost.PressKey(KeyCode.Return);
		}

		/// <summary>The name of the modal box's first (Yes, OK) or second (No) button.</summary>
		public static string ModalButton(ModalBox modal, bool first)
		{
			return Engine.Get<Component>(modal, first ? "successfulButton" : "unsuccessfulButton").gameObject.name;
		}

		/// <summary>
		/// From the main menu: New Game (selected first), the intro, then out of the intro cave
		/// (walking ahead, jumping when the tutorial asks, so that its transform part runs as the
		/// player leaves) into the overworld, the tutorial finished (the game saves only after it).
		/// </summary>
		public static void ToOverworld()
		{
			Choose("NewGame");
			MenusRig.PastIntro();
			WalkAndJump();
			Engine.RunUntil(() => StartRun.ActiveScene == OverworldScene.Name, 10, "the overworld");
			EngineHost.ReleaseKey(KeyCode.W);
			Engine.RunUntil(() => Playing, 30, "placed in the overworld");
		}

		/// <summary>
		/// In the intro cave past the intro: walks ahead (W held on) until the tutorial asks for the
		/// jump, and jumps.
		/// </summary>
		public static void WalkAndJump()
		{
			EngineHost.HoldKey(KeyCode.W);
			Engine.RunUntil(() => Tutorial.TutorialIs(Tutorial.TutorialPart.Jump, TutorialObjective.ObjectiveStatus.Running), 10, "the tutorial's jump part");
			EngineHost.PressKey(KeyCode.Space);
		}

		/// <summary>
		/// For <see cref="StartRun"/>'s change: registers the host's quest data with the acts too
		/// (the quest graph "Acts": actOne, then actTwo) and the <paramref name="more"/> quests.
		/// </summary>
		public static System.Action WithQuests(params string[] more)
		{
			return () => EngineHost.RegisterResource(QuestContent.Path, QuestsRig.Quests(new List<string>(more) { "actOne", "actTwo" }.ToArray(), QuestContent.Chain("Acts", "actOne", "actTwo")));
		}

		/// <summary>
		/// In a level: opens the pause menu, presses its Save button and goes back to the game;
		/// answers the save file written.
		/// </summary>
		public static byte[] SaveHere()
		{
			MenusRig.Press(KeyCode.Escape);
			MenusRig.Press(KeyCode.DownArrow);
			MenusRig.Press(KeyCode.DownArrow);
			Xunit.Assert.Equal("Save", Selected);
			MenusRig.Press(KeyCode.Return);
			MenusRig.Press(KeyCode.Escape);
			return File.ReadAllBytes(SaveFile);
		}

		/// <summary>Puts <paramref name="save"/> in the storage as the save file (before a boot: a save kept from an earlier run).</summary>
		public static void PutSave(byte[] save)
		{
			Directory.CreateDirectory(GalaxyHost.StorageFolder);
			File.WriteAllBytes(SaveFile, save);
		}

		/// <summary>The save the game's storage reads back from its file.</summary>
		public static global::Save Load()
		{
			global::Save save = null;
			ServiceLocator.Resolve<WelviDex.Storage.IStorage>().Load().Done(loaded => save = (global::Save)loaded);
			return save;
		}
	}
}
