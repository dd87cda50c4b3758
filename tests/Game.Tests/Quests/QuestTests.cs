using Host;
using Quests;
using UnityEngine;
using WellFired;
using Xunit;

namespace Game.Tests.Quests
{
	public class QuestTests
	{
		[Fact]
		public void SteppingIntoTheTriggerAdvancesTheGraphAndTheQuestObjectsFollow()
		{
			QuestsRig.Fresh();
			QuestsRig.Load(QuestsRig.Quests(new string[0]));

			GameObject rockfall = null, openExit = null;
			Player player = null;
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, 100f);
				// The trigger spans z from 3.5 to 4.5 and lies on the player's path as it walks
				// forward along +z.
				GameObject step = IntroCaveScene.TriggerVolume(null, "Cave Exit Trigger", new Vector3(0f, 1f, 4f), new Vector3(3f, 2f, 1f));
				Engine.Set(step.AddComponent<SetQuestOnTrigger>(), "questReference", QuestsRig.OnGraph("Intro", "introCaveExit"));

				rockfall = new GameObject("Rockfall");
				openExit = new GameObject("Open Exit");
				QuestDependentObject exit = new GameObject("Cave Exit").AddComponent<QuestDependentObject>();
				// Each state's object is shown only while its quest reference holds: the rockfall
				// at claimLantern, the open exit at introCaveExit.
				exit.States.Add(QuestsRig.State(rockfall, QuestsRig.OnGraph("Intro", "claimLantern")));
				exit.States.Add(QuestsRig.State(openExit, QuestsRig.OnGraph("Intro", "introCaveExit")));

				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.8f, 0f));
				PlayerPrefab.BuildCamera(player.transform);
			});
			Engine.Run(0.2f);
			Assert.True(rockfall.activeSelf);
			Assert.False(openExit.activeSelf);

			EngineHost.HoldKey(KeyCode.W);
			Engine.RunUntil(() => QuestManager.IsOn("Intro", "introCaveExit"), 3f, "the graph moved on to the cave exit");

			// Moving the graph on past claimLantern marks that quest completed.
			Assert.True(QuestManager.IsQuest("claimLantern", Quest.QuestStatus.Completed));
			Assert.False(rockfall.activeSelf);
			Assert.True(openExit.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void APuzzlesCompletionSetsItsQuestAndTheCinematicItPlaysAdvancesTheGraphAtItsEnd()
		{
			QuestsRig.Fresh();
			QuestsRig.Load(QuestsRig.Quests(new[] { "treeRoomSolved" }));

			TreeRoomPuzzleObjective lever = null;
			GameObject closedDoor = null, openDoor = null, dimStatue = null, litStatue = null;
			Engine.Build(() =>
			{
				Player player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.8f, 0f));
				IntroCaveScene.Floor(null, 0f, 100f);
				PlayerPrefab.BuildCamera(player.transform);

				GameObject cinematic = new GameObject("Temple Cinematic");
				USSequencer sequence = cinematic.AddComponent<USSequencer>();
				sequence.Duration = 2f;
				CinemaPlayer cinema = cinematic.AddComponent<CinemaPlayer>();
				Engine.Set(cinema, "sequence", sequence);
				// The cinematic advances the graph to oneTempleFinished, and it must do so only
				// when it ends.
				Engine.Set(cinema, "questReference", QuestsRig.OnGraph("Temples", "oneTempleFinished"));
				Engine.Set(cinema, "fadeIn", false);

				GameObject room = new GameObject("Tree Room");
				lever = room.AddComponent<TreeRoomPuzzleObjective>();
				IPuzzleObjectiveContainer objective = new IPuzzleObjectiveContainer();
				// The puzzle reaches its objectives through containers, so the lever is wrapped in
				// one.
				Engine.Set(objective, "ObjectField", lever);
				TreeRoomPuzzle puzzle = room.AddComponent<TreeRoomPuzzle>();
				Engine.Set(puzzle, "objectives", new[] { objective });
				// The puzzle marks treeRoomSolved completed. The door's Completed state follows
				// this.
				Engine.Set(puzzle, "questReference", QuestsRig.Status("treeRoomSolved", Quest.QuestStatus.Completed));
				puzzle.OnCompletion.AddListener(cinema.PlaySequence);

				closedDoor = new GameObject("Closed Door");
				openDoor = new GameObject("Open Door");
				QuestDependentObject door = new GameObject("Door").AddComponent<QuestDependentObject>();
				door.States.Add(QuestsRig.State(closedDoor, QuestsRig.Status("treeRoomSolved", Quest.QuestStatus.Undiscovered)));
				door.States.Add(QuestsRig.State(openDoor, QuestsRig.Status("treeRoomSolved", Quest.QuestStatus.Completed)));

				dimStatue = new GameObject("Dim Statue");
				litStatue = new GameObject("Lit Statue");
				WorldQuestDependentObject statue = new GameObject("Statue").AddComponent<WorldQuestDependentObject>();
				statue.States.Add(QuestsRig.State(dimStatue, QuestsRig.OnGraph("Temples", "noTemplesFinished")));
				statue.States.Add(QuestsRig.State(litStatue, QuestsRig.OnGraph("Temples", "oneTempleFinished")));
			});
			Engine.Run(0.2f);
			Assert.True(closedDoor.activeSelf);
			Assert.False(openDoor.activeSelf);

			lever.Activate();
			Engine.RunUntil(() => QuestManager.IsQuest("treeRoomSolved", Quest.QuestStatus.Completed), 1f, "the puzzle set its quest");
			Assert.False(closedDoor.activeSelf);
			Assert.True(openDoor.activeSelf);
			Assert.True(Cinema.IsPlaying);
			// While the cinematic plays, the graph is still on noTemplesFinished.
			Assert.True(QuestManager.IsOn("Temples", "noTemplesFinished"));

			// The sequence lasts 2 seconds, so a 3 second limit leaves room for it to finish.
			Engine.RunUntil(() => !Cinema.IsPlaying, 3f, "the cinematic ended");
			Assert.True(QuestManager.IsOn("Temples", "oneTempleFinished"));
			Assert.False(dimStatue.activeSelf);
			Assert.True(litStatue.activeSelf);
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void SettingAQuestTheDataDoesNotHoldOrAStepTheGraphCannotTakeAnswersFalseAndChangesNothing()
		{
			QuestsRig.Fresh();
			QuestsRig.Load(QuestsRig.Quests(new string[0]));
			GameObject shownWhileOn = null;
			Engine.Build(() =>
			{
				shownWhileOn = new GameObject("Lantern Pedestal");
				QuestDependentObject pedestal = new GameObject("Pedestal").AddComponent<QuestDependentObject>();
				pedestal.States.Add(QuestsRig.State(shownWhileOn, QuestsRig.OnGraph("Intro", "claimLantern")));
			});
			Engine.Run(0.1f);
			int changes = 0;
			// Every set quest and every graph update counts as a change. The test expects none at
			// all.
			System.Action<Quest> onSet = quest => changes++;
			System.Action<QuestGraph, Quest, Quest> onGraph = (graph, from, to) => changes++;
			QuestManager.OnSetQuest += onSet;
			QuestManager.OnGraphUpdated += onGraph;
			// The printed state taken before the calls must match the one after them.
			string before = QuestManager.Print();

			try
			{
				// The quest data does not hold twoTempleFinished, so the call must return false.
				Assert.False(QuestManager.SetQuest("twoTempleFinished", Quest.QuestStatus.Completed));
				// The empty name must be refused like any unknown name.
				Assert.False(QuestManager.SetQuest(string.Empty, Quest.QuestStatus.Completed));
				// talkToFox is a step the graph cannot take from where it is.
				Assert.False(QuestManager.Continue("Intro", "talkToFox"));
				Assert.False(QuestManager.Continue("Intro", "noSuchQuest"));
				// There is no Outro graph, so the step is refused even though introCaveExit exists
				// in Intro.
				Assert.False(QuestManager.Continue("Outro", "introCaveExit"));
			}
			finally
			{
				// These are static events on QuestManager. They are removed in finally so a failed
				// assertion cannot leave the handlers counting in later tests.
				QuestManager.OnSetQuest -= onSet;
				QuestManager.OnGraphUpdated -= onGraph;
			}

			Assert.Equal(0, changes);
			Assert.Equal(before, QuestManager.Print());
			// The pedestal is still shown, so the graph is still on claimLantern.
			Assert.True(shownWhileOn.activeSelf);
		}
	}
}
