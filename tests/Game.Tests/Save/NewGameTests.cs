using Host;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Save
{
	public class NewGameTests
	{
		[Fact]
		public void NewGameStartsTheFirstLevelThroughTheLoadingScreenAtItsSpawnPoint()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				bool sawLoadingScreen = false, sawFrozenInTheDark = false;
				int placed = 0;
				Teleporter.Instance.OnPlayerWasPlaced += scene => placed++;
				// The menu's own fade-in over, so that the screen faded after New Game is the load's.
				Engine.RunUntil(() => !ScreenFade.MainFadeIsFaded(), 5, "the menu faded in");
				SaveRun.Choose("NewGame");
				Engine.RunUntil(() =>
				{
					sawLoadingScreen |= LoadingScreen.IsOnLoadingScreen;
					// Frozen in the dark: the screen is faded while a player exists but is
					// disabled.
					sawFrozenInTheDark |= ScreenFade.MainFadeIsFaded() && global::Player.Instance != null && !global::Player.Instance.enabled;
					return SaveRun.Playing;
				}, 30, "the first level");

				Assert.True(sawLoadingScreen);
				Assert.True(sawFrozenInTheDark);
				Assert.Equal(IntroCaveScene.Name, StartRun.ActiveScene);
				// The player is placed exactly once during the load.
				Assert.Equal(1, placed);
				global::Player player = global::Player.Instance;
				Assert.True(Vector3.Distance(IntroCaveScene.SpawnPosition, player.transform.position) < 0.1f, "at " + player.transform.position);
				Assert.True(Vector3.Angle(IntroCaveScene.SpawnRotation * Vector3.forward, player.transform.forward) < 1f, "faces " + player.transform.forward);
				Assert.True(player.AllowInput);
				CameraController camera = Object.FindObjectOfType<CameraController>();
				Assert.True(camera.enabled && camera.TakesInput);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void WithASaveNewGameFirstAsksWhetherToOverwriteIt()
		{
			// Not a valid save. Only the file's presence matters for the overwrite question.
			byte[] save = { 1, 2, 3 };
			using (new StartRun(() => SaveRun.PutSave(save)))
			{
				SaveRun.ToMainMenu();
				ModalBox modal = Object.FindObjectOfType<ModalBox>();
				string yes = SaveRun.ModalButton(modal, true);
				SaveRun.Choose("NewGame");
				Engine.RunUntil(() => modal.IsShowing && SaveRun.Selected == yes, 1, "the question");
				Assert.Equal("Starting a new game overwrites your saved game. Continue?", modal.GetComponentInChildren<TextMeshProUGUI>().text);

				Engine.Run(0.5f);
				// RightArrow moves from Yes to No; Return on No cancels.
				EngineHost.PressKey(KeyCode.RightArrow);
				EngineHost.Step(2);
				Assert.Equal(SaveRun.ModalButton(modal, false), SaveRun.Selected);
				EngineHost.PressKey(KeyCode.Return);
				Engine.RunUntil(() => SaveRun.Selected == "NewGame", 1, "back on the menu");
				// Three seconds confirm the modal stays closed and the main menu stays loaded.
				Engine.Run(3f);
				Assert.False(modal.IsShowing);
				Assert.Equal(MainMenuScene.Name, StartRun.ActiveScene);

				SaveRun.Choose("NewGame");
				Engine.RunUntil(() => modal.IsShowing && SaveRun.Selected == yes, 1, "the question again");
				Engine.Run(0.5f);
				// This time Return confirms Yes, which starts the first level.
				EngineHost.PressKey(KeyCode.Return);
				Engine.RunUntil(() => SaveRun.Playing, 30, "the first level");
				Assert.Equal(IntroCaveScene.Name, StartRun.ActiveScene);
			}
		}
	}
}
