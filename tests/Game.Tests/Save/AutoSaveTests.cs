using System.IO;
using Host;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Save
{
	public class AutoSaveTests
	{
		private static bool Is(Tutorial.TutorialPart part, TutorialObjective.ObjectiveStatus status)
		{
			return Tutorial.TutorialIs(part, status);
		}

		[Fact]
		public void InTheCaveTheGameCannotBeSavedOutOfItAfterTheTutorialItAutosavesAndThePauseMenuSaves()
		{
			using (MenusRig.StartSession())
			{
				global::Player player = global::Player.Instance;

				// In the cave the game cannot be saved: the pause menu's Save is greyed.
				MenusRig.Press(KeyCode.Escape);
				// In the cave, Save on the pause menu is shown but not interactable.
				Assert.False(MenusRig.Screen("PauseMenu").transform.Find("Save").GetComponent<Button>().interactable);
				MenusRig.Press(KeyCode.Escape);

				// Each move as the tutorial asks for it, on the way to the exit.
				SaveRun.WalkAndJump();
				Engine.RunUntil(() => Is(Tutorial.TutorialPart.Transform, TutorialObjective.ObjectiveStatus.Running), 5, "the transform part");
				EngineHost.ReleaseKey(KeyCode.W);
				Engine.RunUntil(() => player.IsInState("Grounded"), 2, "landed");
				EngineHost.PressKey(KeyCode.Space);
				// E is pressed 0.15 s after the jump, while still airborne. The test then expects
				// the Flying state.
				Engine.Run(0.15f);
				EngineHost.PressKey(KeyCode.E);
				Engine.RunUntil(() => Is(Tutorial.TutorialPart.Transform, TutorialObjective.ObjectiveStatus.Completed), 1, "transformed");
				Assert.True(player.IsInState("Flying"));
				Assert.False(Tutorial.IsFinished());

				// Out of the cave the tutorial is finished, and five seconds later the game saves.
				float placedAt = -1f;
				// The moment of placement in the overworld is the reference for the five-second
				// autosave delay.
				Teleporter.Instance.OnPlayerWasPlaced += scene => placedAt = Time.realtimeSinceStartup;
				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => StartRun.ActiveScene == OverworldScene.Name, 5, "the overworld");
				EngineHost.ReleaseKey(KeyCode.W);
				Engine.RunUntil(() => File.Exists(SaveRun.SaveFile), 15, "the autosave");
				Assert.True(Tutorial.IsFinished());
				// The 4.95–5.1 s window allows for step granularity around the five seconds.
				Assert.InRange(Time.realtimeSinceStartup - placedAt, 4.95f, 5.1f);
				NotificationGUI popUp = Object.FindObjectOfType<NotificationGUI>();
				CanvasGroup popUpGroup = popUp.GetComponent<CanvasGroup>();
				Engine.RunUntil(() => popUpGroup.alpha == 1f, 1f, "the saving pop-up");
				Assert.Equal("Saving", popUp.GetComponentInChildren<TextMeshProUGUI>().text);
				global::Save save = SaveRun.Load();
				Assert.Equal(OverworldScene.Name, save.Scene);
				// The autosave records the cave exit, within 0.1, not wherever the player walked
				// before it fired.
				Assert.True(Vector3.Distance(TeleporterContent.CaveExit.Position, save.PlayerPos) < 0.1f, "saved at " + save.PlayerPos);

				// Elsewhere, the pause menu's Save saves where the player is.
				EngineHost.HoldKey(KeyCode.D);
				Engine.Run(1f);
				EngineHost.ReleaseKey(KeyCode.D);
				// Waits for horizontal speed under 0.001, so the position read here matches what
				// the save stores.
				Engine.RunUntil(() => new Vector2(player.Velocity.x, player.Velocity.z).magnitude < 0.001f, 8f, "the player at rest");
				Vector3 position = player.transform.position;
				SaveRun.SaveHere();
				save = SaveRun.Load();
				Assert.True(Vector3.Distance(position, save.PlayerPos) < 0.01f, "saved " + save.PlayerPos + ", at " + position);
				// Guarantees the manual save is more than 1 unit from the autosave spot, so the
				// two cannot be confused.
				Assert.True(Vector3.Distance(TeleporterContent.CaveExit.Position, position) > 1f);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
