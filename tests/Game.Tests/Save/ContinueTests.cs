using Host;
using Quests;
using UnityEngine;
using Xunit;

namespace Game.Tests.Save
{
	public class ContinueTests
	{
		/// <summary>A game played into the east of the overworld and saved there (the save file).</summary>
		private static byte[] SavedInTheEast()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				SaveRun.ToOverworld();
				QuestManager.SetQuest("oneTempleFinished", Quest.QuestStatus.Completed);
				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => global::Player.Instance.transform.position.x > 85f, 20, "walked east");
				EngineHost.ReleaseKey(KeyCode.W);
				return SaveRun.SaveHere();
			}
		}

		[Fact]
		public void ContinueLoadsTheSaveAndPlacesThePlayerAtTheShrineNearestToWhereItWasSaved()
		{
			byte[] save = SavedInTheEast();
			using (new StartRun(() => SaveRun.PutSave(save)))
			{
				SaveRun.ToMainMenu();
				// The quest is not completed before Continue, so its completed state afterwards
				// can only come from the save.
				Assert.False(QuestManager.IsQuest("oneTempleFinished", Quest.QuestStatus.Completed));
				SaveRun.Choose("Continue");
				Engine.RunUntil(() => SaveRun.Playing, 30, "the saved level");

				Assert.Equal(OverworldScene.Name, StartRun.ActiveScene);
				// Saved somewhere past x 85, the player reappears at the shrine at (120, 0.8, 0),
				// not at the saved spot.
				Assert.True(Vector3.Distance(new Vector3(120f, 0.8f, 0f), global::Player.Instance.transform.position) < 0.1f, "at " + global::Player.Instance.transform.position);
				Assert.True(QuestManager.IsQuest("oneTempleFinished", Quest.QuestStatus.Completed));
				Assert.True(World.IsUnlocked(AreaContent.Areas[2]));
				Assert.Empty(EngineHost.Exceptions);
			}
		}
		[Fact]
		public void AFileThatIsNotASaveIsRefusedWithItsErrorAndTheMenuStaysUsable()
		{
			// Plain text, so the file fails the save's identifier check.
			byte[] notASave = System.Text.Encoding.ASCII.GetBytes("These are notes, not a saved game.");
			using (new StartRun(() => SaveRun.PutSave(notASave)))
			{
				SaveRun.ToMainMenu();
				ModalBox modal = Object.FindObjectOfType<ModalBox>();
				SaveRun.Choose("Continue");
				Engine.RunUntil(() => modal.IsShowing && SaveRun.Selected == SaveRun.ModalButton(modal, true), 2, "the error");
				Assert.StartsWith("Identifier test failed", modal.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
				// The menu's canvas group stays interactable behind the error.
				Assert.True(Engine.Get<CanvasGroup>(Object.FindObjectOfType<ContinueButton>(), "mainCanvasGroup").interactable);

				Engine.Run(0.5f);
				EngineHost.PressKey(KeyCode.Return);
				Engine.RunUntil(() => SaveRun.Selected == "Continue", 1, "back on the menu");
				// Three more seconds confirm the modal stays closed and no level load starts.
				Engine.Run(3f);
				Assert.False(modal.IsShowing);
				Assert.Equal(MainMenuScene.Name, StartRun.ActiveScene);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
