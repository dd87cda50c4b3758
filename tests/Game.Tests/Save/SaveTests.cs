using System;
using System.IO;
using Host;
using Interface;
using Quests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Save
{
	public class SaveTests
	{
		[Fact]
		public void TheMenusSaveButtonSavesWhereThePlayerIsAndIsGreyedWhereTheGameCannotSave()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				MenuScreen screen = null;
				ScreenStack menu = null;
				SaveRun.Choose("NewGame");
				Engine.RunUntil(() => SaveRun.Playing, 30, "the first level");
				Engine.Build(() => menu = SaveRun.SaveScreen(out screen));
				EngineHost.Step(3);
				menu.Show(screen);
				EngineHost.Step(3);
				Assert.False(screen.GetComponentInChildren<Button>().interactable);

				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => StartRun.ActiveScene == OverworldScene.Name, 10, "the overworld");
				EngineHost.ReleaseKey(KeyCode.W);
				Engine.RunUntil(() => SaveRun.Playing, 30, "placed in the overworld");
				QuestManager.SetQuest("tutorialFinish", Quest.QuestStatus.Completed);
				EngineHost.HoldKey(KeyCode.D);
				Engine.Run(1f);
				EngineHost.ReleaseKey(KeyCode.D);
				Engine.RunUntil(() => new Vector2(global::Player.Instance.Velocity.x, global::Player.Instance.Velocity.z).magnitude < 0.001f, 8f, "the player at rest");
				Vector3 position = global::Player.Instance.transform.position;

				SaveRun.SaveHere();
				global::Save save = SaveRun.Load();
				Assert.Equal(OverworldScene.Name, save.Scene);
				Assert.True(Vector3.Distance(position, save.PlayerPos) < 0.01f, "saved " + save.PlayerPos + ", at " + position);
				Assert.True((DateTime.Now - save.Date).TotalSeconds < 5);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
