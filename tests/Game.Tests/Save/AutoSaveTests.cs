using System.IO;
using Host;
using Quests;
using TMPro;
using UnityEngine;
using WelviDex.Storage;
using Xunit;

namespace Game.Tests.Save
{
	public class AutoSaveTests
	{
		[Fact]
		public void FiveSecondsAfterThePlayerIsPlacedInASaveableLevelTheGameSavesWithThePopUpShowing()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				// As after the tutorial: the game saves only once it is finished.
				QuestManager.SetQuest("tutorialFinish", Quest.QuestStatus.Completed);
				float placedAt = -1f;
				Teleporter.Instance.OnPlayerWasPlaced += scene => placedAt = scene.name == OverworldScene.Name ? Time.realtimeSinceStartup : placedAt;
				SaveRun.Choose("NewGame");
				Engine.RunUntil(() => SaveRun.Playing, 30, "the first level");
				Engine.Run(6f);
				Assert.False(File.Exists(SaveRun.SaveFile));

				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => StartRun.ActiveScene == OverworldScene.Name, 10, "the overworld");
				EngineHost.ReleaseKey(KeyCode.W);
				Engine.RunUntil(() => File.Exists(SaveRun.SaveFile), 15, "the autosave");

				Assert.InRange(Time.realtimeSinceStartup - placedAt, 4.95f, 5.1f);
				NotificationGUI popUp = Object.FindObjectOfType<NotificationGUI>();
				CanvasGroup popUpGroup = popUp.GetComponent<CanvasGroup>();
				Engine.RunUntil(() => popUpGroup.alpha == 1f, 1f, "the saving pop-up");
				Assert.Equal("Saving", popUp.GetComponentInChildren<TextMeshProUGUI>().text);
				Engine.RunUntil(() => popUpGroup.alpha == 0f, 3f, "the pop-up gone");

				global::Save save = SaveRun.Load();
				Assert.Equal(OverworldScene.Name, save.Scene);
				Assert.True(Vector3.Distance(TeleporterContent.CaveExit.Position, save.PlayerPos) < 0.1f, "saved at " + save.PlayerPos);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
