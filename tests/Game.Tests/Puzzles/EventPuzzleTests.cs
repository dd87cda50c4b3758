using System.Collections.Generic;
using Quests;
using UnityEngine;
using Xunit;
using Host;

namespace Game.Tests.Puzzles
{
	/// <summary>Objectives activated by the world's events, and the doors and elevators puzzles drive.</summary>
	public class EventPuzzleTests : PuzzleScene
	{
		[Fact]
		public void ObjectivesActivatedByEventsCompleteTheirPuzzlesOnlyOnceAllAreDone()
		{
			TombPuzzleObjective tomb = null;
			TreeRoomPuzzleObjective treeRoom = null;
			VoidRealmDoorObjective voidDoor = null;
			ValveObjective valve = null;
			Symbol symbol = null;
			EastKey.Rift rift = null;
			WestKeyPuzzle puzzle = null;
			Material keyGlow = Glow();
			Material stoneGlow = Glow();
			Scene(new[] { "westKey" }, () =>
			{
				tomb = new GameObject("Tomb").AddComponent<TombPuzzleObjective>();
				treeRoom = new GameObject("Tree room").AddComponent<TreeRoomPuzzleObjective>();
				voidDoor = new GameObject("Void realm door").AddComponent<VoidRealmDoorObjective>();
				valve = new GameObject("Valve").AddComponent<ValveObjective>();
				// This is set on a boxed object for the same reason as a struct field: if
				// PipedValve is a value type, the values stay on the one copy handed to the valve.
				object pipe = new PipedValve();
				Engine.Set(pipe, "material", Glow());
				Engine.Set(pipe, "fadeTime", 0.5f);
				Engine.Set(valve, "valve", pipe);
				symbol = new GameObject("Symbol").AddComponent<Symbol>();
				rift = new GameObject("Rift").AddComponent<EastKey.Rift>();
				puzzle = PuzzleRig.Puzzle<WestKeyPuzzle>("westKey", tomb, treeRoom, voidDoor, valve, symbol, rift);
				Engine.Set(puzzle, "emissiveMaterials", new[] { Slot(puzzle.gameObject, keyGlow) });
				puzzle.OnCompletion.AddListener(puzzle.LightEmissiveMaterials);
				RiftStone stone = new GameObject("Rift stone").AddComponent<RiftStone>();
				Engine.Set(stone, "glowMaterial", Slot(stone.gameObject, stoneGlow));
				puzzle.OnCompletion.AddListener(stone.Activate);

				Trigger activator = IntroCaveScene.TriggerVolume(null, "Activator", new Vector3(0f, 1f, 1f), new Vector3(3f, 3f, 3f)).AddComponent<Trigger>();
				// One interaction activates three objectives. The void door and the valve are
				// completed directly below, and the rift last.
				activator.OnTrigger.AddListener(e => tomb.Activate());
				activator.OnTrigger.AddListener(e => treeRoom.Activate());
				activator.OnTrigger.AddListener(e => symbol.Activate());
			});

			PlayerRig.RaiseLantern(player);
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => symbol.IsCompleted(), 1f, "activated");
			voidDoor.Complete();
			valve.Complete();
			Engine.Run(0.5f);
			Assert.True(tomb.IsCompleted() && treeRoom.IsCompleted() && valve.IsCompleted());
			// Five of the six objectives are done, so the puzzle must not complete yet.
			Assert.False(puzzle.Completed);

			rift.Activate();
			Engine.RunUntil(() => puzzle.Completed, 1f, "puzzle completed");
			// The 1.1 s wait lets the glow fade in after completion before the materials are read.
			Engine.Run(1.1f);
			Assert.True(QuestManager.IsQuest("westKey", Quest.QuestStatus.Completed));
			Assert.True(keyGlow.GetColor("_EmissionColor").r > 2.4f, "key glow " + keyGlow.GetColor("_EmissionColor"));
			Assert.True(stoneGlow.GetColor("_EmissionColor").r > 0.9f, "stone glow " + stoneGlow.GetColor("_EmissionColor"));
		}

		[Fact]
		public void APuzzleWhoseNestedPuzzleWasSolvedBeforeCompletesWithItsLastObjective()
		{
			TombPuzzleObjective tomb = null;
			WestKeyPuzzle puzzle = null;
			Scene(new[] { "westKey" }, () =>
			{
				// tombSolved is already Completed when the scene builds, so the nested puzzle with
				// questDependencyOnAwake counts as solved from Awake. The tomb alone then
				// completes westKey.
				PlayerRig.Quests(new KeyValuePair<string, Quest.QuestStatus>("tombSolved", Quest.QuestStatus.Completed));
				TombPuzzle solved = PuzzleRig.Puzzle<TombPuzzle>("tombSolved", new GameObject("Old tomb").AddComponent<TombPuzzleObjective>());
				Engine.Set(solved, "questDependencyOnAwake", true);
				Engine.Set(solved, "depencyQuest", QuestsRig.Status("tombSolved", Quest.QuestStatus.Completed));
				tomb = new GameObject("Tomb").AddComponent<TombPuzzleObjective>();
				puzzle = PuzzleRig.Puzzle<WestKeyPuzzle>("westKey", solved, tomb);
			});

			tomb.Activate();
			Engine.RunUntil(() => puzzle.Completed, 1f, "puzzle completed");
		}

		[Fact]
		public void ADoorOpensOnlyOnceItsPuzzleActivatedIt()
		{
			ActivatableDoor door = null;
			VoidRealmDoorObjective objective = null;
			Scene(new[] { "voidDoor" }, () =>
			{
				door = new GameObject("Door").AddComponent<ActivatableDoor>();
				objective = new GameObject("Seal").AddComponent<VoidRealmDoorObjective>();
				VoidRealmDoorPuzzle puzzle = PuzzleRig.Puzzle<VoidRealmDoorPuzzle>("voidDoor", objective);
				puzzle.OnCompletion.AddListener(door.Activate);
				Trigger handle = IntroCaveScene.TriggerVolume(null, "Door handle", new Vector3(0f, 1f, 1f), new Vector3(3f, 3f, 3f)).AddComponent<Trigger>();
				// In Toggle mode the handle can be used again after the first press.
				handle.Mode = Trigger.TriggerMode.Toggle;
				handle.OnTrigger.AddListener(e => door.Open());
			});
			PlayerRig.RaiseLantern(player);

			EngineHost.PressKey(KeyCode.E);
			Engine.Run(0.5f);
			// The puzzle has not activated the door yet, so the handle does not open it.
			Assert.False(door.IsOpen);

			objective.Complete();
			// The 0.2 s wait lets the completion reach the door before the handle is used again.
			Engine.Run(0.2f);
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => door.IsOpen, 1f, "door open");
		}

		[Fact]
		public void AnElevatorRidesUpAndDownAtTheActivator()
		{
			Elevator elevator = null;
			Trigger call = null;
			Scene(new string[0], () =>
			{
				elevator = new GameObject("Elevator platform").AddComponent<Elevator>();
				elevator.lowStop = new Vector3(0f, 0f, 6f);
				elevator.highStop = new Vector3(0f, 10f, 6f);
				elevator.transform.position = elevator.lowStop;
				// The mode is set to Low to match the platform starting at lowStop.
				Engine.Set(elevator, "currentMode", Elevator.Mode.Low);
				GameObject lever = IntroCaveScene.TriggerVolume(null, "Elevator lever", new Vector3(0f, 1f, 1f), new Vector3(3f, 3f, 3f));
				call = lever.AddComponent<Trigger>();
				call.Mode = Trigger.TriggerMode.Toggle;
				Engine.Set(lever.AddComponent<ElevatorCompound>(), "elevator", elevator);
			});
			PlayerRig.RaiseLantern(player);

			EngineHost.PressKey(KeyCode.E);
			// The lever becomes unavailable while the elevator rides.
			Engine.RunUntil(() => call.Availability == InteractableTrigger.TriggerAvailability.Unavailable, 1f, "lever pulled");
			Engine.RunUntil(() => elevator.CurrentMode == Elevator.Mode.High, 3f, "elevator up");
			// This is exact equality: the ride must end on highStop itself.
			Assert.Equal(elevator.highStop, elevator.transform.position);
			Engine.Run(0.2f);
			// The lever becomes available again shortly after the elevator arrives.
			Assert.Equal(InteractableTrigger.TriggerAvailability.Available, call.Availability);

			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => elevator.CurrentMode == Elevator.Mode.Low, 3f, "elevator down");
			Assert.Equal(elevator.lowStop, elevator.transform.position);
		}
	}
}
