using System;
using System.Collections.Generic;
using Host;
using Quests;
using UnityEngine;
using Xunit;

namespace Game.Tests.Save
{
	public class SaveDataTests
	{
		[Fact]
		public void AtTheEndOfAnActTheGameSavesThePlayerQuestsAndAreasAndTheFileReadsBackWhole()
		{
			using (new StartRun(SaveRun.WithQuests()))
			{
				SaveRun.ToMainMenu();
				SaveRun.ToOverworld();
				QuestManager.SetQuest("noTemplesFinished", Quest.QuestStatus.Failed);
				QuestManager.SetQuest("oneTempleFinished", Quest.QuestStatus.Ongoing);
				Engine.Build(() =>
				{
					GameObject end = new GameObject("End of act one");
					Transform player = global::Player.Instance.transform;
					// The trigger sits 6 ahead and 1 up along the player's facing. Its 6×3×1 box
					// lies across the path, so walking forward crosses it.
					end.transform.SetPositionAndRotation(player.position + player.rotation * new Vector3(0f, 1f, 6f), player.rotation);
					BoxCollider box = end.AddComponent<BoxCollider>();
					box.size = new Vector3(6f, 3f, 1f);
					box.isTrigger = true;
					QuestReference act = new QuestReference { Mode = QuestReference.QuestMode.GraphAction, GraphName = "Acts", QuestName = "actTwo" };
					Engine.Set(end.AddComponent<EndingSceneSwitcher>(), "questReference", act);
				});
				Vector3 position = Vector3.zero;
				Quaternion rotation = Quaternion.identity;
				DateTime saved = DateTime.MaxValue;
				// The player is snapshot when level loading starts. The act-end save must hold
				// this position and rotation.
				Teleporter.Instance.OnStartedLoadingLevel += level =>
				{
					saved = DateTime.Now;
					position = global::Player.Instance.transform.position;
					rotation = global::Player.Instance.transform.rotation;
				};

				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => Teleporter.Instance.IsTransitioning, 5, "the act's end");
				EngineHost.ReleaseKey(KeyCode.W);

				// Back to the defaults: the load puts the saved quest state over them.
				QuestManager.LoadDefaultAsync();
				Assert.True(QuestManager.IsOn("Acts", "actOne"));
				Assert.False(QuestManager.IsQuest("noTemplesFinished", Quest.QuestStatus.Failed));
				global::Save save = SaveRun.Load();
				// The save's date must be no later than the load start and at most 5 s before it.
				Assert.InRange(save.Date, saved.AddSeconds(-5), saved);
				Assert.Equal(OverworldScene.Name, save.Scene);
				Assert.True(Vector3.Distance(position, save.PlayerPos) < 0.001f, "saved " + save.PlayerPos + ", at " + position);
				// The rotation must also be more than 10° from identity, so a save that stored
				// identity cannot pass.
				Assert.True(Quaternion.Angle(rotation, save.PlayerRot) < 0.01f && Quaternion.Angle(Quaternion.identity, rotation) > 10f, "saved " + save.PlayerRot.eulerAngles + ", turned " + rotation.eulerAngles);
				Assert.Equal("Grounded", save.PlayerState);
				Assert.True(QuestManager.IsOn("Acts", "actTwo"));
				// Index 1 is actTwo, the second step of the Acts graph.
				Assert.Equal(1, save.QuestData.GraphCollection["Acts"].CurrentIndex);
				// Every content quest, plus both acts, must be saved with its live status.
				foreach (string name in new List<string>(QuestContent.Create().QuestCollection.Keys) { "actOne", "actTwo" })
				{
					Quest live;
					QuestManager.GetQuest(name, out live);
					Assert.True(save.QuestData.IsQuest(name, live.CurrentStatus), name + " saved other than " + live.CurrentStatus);
				}

				Assert.True(save.QuestData.IsQuest("noTemplesFinished", Quest.QuestStatus.Failed));
				Assert.True(save.QuestData.IsQuest("actOne", Quest.QuestStatus.Completed));
				foreach (Area area in AreaContent.Areas)
				{
					// Only AREA_CENTER is unlocked in the save.
					Assert.Equal(area.Name == "AREA_CENTER", save.AreaData.IsUnlocked(area));
				}

				Assert.Empty(EngineHost.Exceptions);
			}
		}
		[Fact]
		public void ASaveCutShortIsRefusedAsCorruptedAndTheQuestsStayAsTheyAre()
		{
			using (new StartRun())
			{
				SaveRun.ToMainMenu();
				SaveRun.ToOverworld();
				byte[] save = SaveRun.SaveHere();
				// Changed after saving, so a refused load must leave the quest completed.
				QuestManager.SetQuest("oneTempleFinished", Quest.QuestStatus.Completed);

				// Two cuts: half the file and all but the last 8 bytes. For example, 1000 bytes
				// become 500 and 992.
				foreach (int length in new[] { save.Length / 2, save.Length - 8 })
				{
					byte[] cut = new byte[length];
					Array.Copy(save, cut, length);
					SaveRun.PutSave(cut);
					Exception error = null;
					ServiceLocator.Resolve<WelviDex.Storage.IStorage>().Load().Catch(e => error = e);
					Assert.IsType<CorruptedFileException>(error);
					Assert.True(QuestManager.IsQuest("oneTempleFinished", Quest.QuestStatus.Completed));
				}

				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
