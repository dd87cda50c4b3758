/*
 * Runs the bell puzzles end to end in a built scene. The player is walked onto trigger-volume
 * bells and back to the origin, and the assertions then read the puzzle components, the quest
 * manager and the camera. Components are wired through Engine.Set by private field name, so those
 * names must match the fields. In the light-sequence test a wrong bell resets the sequence. In the
 * northern key test each rung bell stays active only for its timer, so both bells must be rung
 * within that window of each other.
 */
using System.Collections.Generic;
using Quests;
using UnityEngine;
using Xunit;
using Host;

namespace Game.Tests.Puzzles
{
	/// <summary>The bell puzzles: light sequences rung in order, and the northern key bells rung together.</summary>
	public class BellPuzzleTests : PuzzleScene
	{
		[Fact]
		public void LightSequenceBellsCompleteInTheRightOrderAndResetOnAWrongOne()
		{
			// The bells are 8 units apart in a row at z 8. Each trigger volume is 3 wide and
			// raised one unit, so a step back to the origin always leaves it.
			var spots = new Dictionary<string, Vector3>
			{
				{ "A", new Vector3(-8f, 0f, 8f) }, { "B", new Vector3(0f, 0f, 8f) }, { "C", new Vector3(8f, 0f, 8f) }
			};
			var lights = new Dictionary<string, Material>();
			LightSequence sequence = null;
			SequencePuzzle puzzle = null;
			int completions = 0;
			int failures = 0;
			Scene(new[] { "bellSequence" }, () =>
			{
				var ids = new Dictionary<string, LightSequenceIdentifier>();
				var buttons = new List<LightSequenceButton>();
				GameObject panel = new GameObject("Panel");
				foreach (KeyValuePair<string, Vector3> spot in spots)
				{
					ids[spot.Key] = ScriptableObject.CreateInstance<LightSequenceIdentifier>();
					GameObject bell = IntroCaveScene.TriggerVolume(null, "Bell " + spot.Key, spot.Value + Vector3.up, new Vector3(3f, 2f, 3f));
					GameObject button = new GameObject("Button");
					button.transform.SetParent(bell.transform, false);
					BaseBell baseBell = bell.AddComponent<BaseBell>();
					Engine.Set(baseBell, "buttonGameObject", button);
					// This is the pressed offset that the first bell step later compares the
					// button's localPosition against.
					Engine.Set(baseBell, "buttonLocalDown", new Vector3(0f, -0.2f, 0f));
					LightSequenceButton sequenceButton = bell.AddComponent<LightSequenceButton>();
					Engine.Set(sequenceButton, "identifier", ids[spot.Key]);
					buttons.Add(sequenceButton);

					GameObject light = new GameObject("Light " + spot.Key);
					light.transform.SetParent(panel.transform, false);
					// Each bell gets its own light material under the shared panel, and Step later
					// finds that light by the name "Light " plus the bell key.
					lights[spot.Key] = Glow();
					Engine.Set(light.AddComponent<LightSequenceLight>(), "rendererMaterial", Slot(light, lights[spot.Key]));
				}

				LightSequenceMachine machine = new GameObject("Machine").AddComponent<LightSequenceMachine>();
				Engine.Set(machine, "buttons", buttons.ToArray());
				sequence = new GameObject("Sequence").AddComponent<LightSequence>();
				Engine.Set(sequence, "machine", machine);
				Engine.Set(sequence, "panel", panel.AddComponent<LightSequencePanel>());
				// The expected order is B, A, C, not the order the bells were built in, so walking
				// A, B, C would fail.
				Engine.Set(sequence, "steps", new[] { Step(ids["B"], panel, "B"), Step(ids["A"], panel, "A"), Step(ids["C"], panel, "C") });
				puzzle = PuzzleRig.Puzzle<SequencePuzzle>("bellSequence", sequence);
				puzzle.OnCompletion.AddListener(() => completions++);
			});
			// This is subscribed after the build because sequence is only assigned inside the
			// Scene callback.
			sequence.OnSequenceFailed += () => failures++;

			StepTo(spots["B"]);
			// The player walks on level, and the button still goes down under them.
			Engine.Run(1f);
			Assert.Equal(new Vector3(0f, -0.2f, 0f), GameObject.Find("Bell B").transform.Find("Button").localPosition);
			StepTo(Vector3.zero);
			Assert.True(sequence.SequenceIsStarted);
			// C is the third step, not the second, so this fails the sequence: one failure is
			// counted and the sequence returns to not started.
			StepTo(spots["C"]);
			StepTo(Vector3.zero);
			Assert.Equal(1, failures);
			Assert.False(sequence.SequenceIsStarted);

			// The full order is walked again from the start. Failures staying at 1 shows that a
			// correct run raises no further failure, and completions at 1 shows it completes
			// exactly once.
			foreach (string bell in new[] { "B", "A", "C" })
			{
				StepTo(spots[bell]);
				StepTo(Vector3.zero);
			}

			Engine.RunUntil(() => puzzle.Completed, 1f, "puzzle completed");
			Assert.Equal(1, completions);
			Assert.Equal(1, failures);
			Assert.True(QuestManager.IsQuest("bellSequence", Quest.QuestStatus.Completed));
		}

		private static LightSequenceStep Step(LightSequenceIdentifier id, GameObject panel, string name)
		{
			LightSequenceStep step = new LightSequenceStep();
			// The step is set through an object reference, so that if it is a value type the field
			// writes land on the one boxed copy, which is then unboxed and returned.
			object boxed = step;
			Engine.Set(boxed, "identifier", id);
			Engine.Set(boxed, "light", panel.transform.Find("Light " + name).GetComponent<LightSequenceLight>());
			return (LightSequenceStep)boxed;
		}

		[Fact]
		public void NorthernKeyBellsRungTogetherCompleteThePuzzleAndShakeTheCamera()
		{
			Vector3 west = new Vector3(-10f, 0f, 8f);
			Vector3 east = new Vector3(10f, 0f, 8f);
			NorthernKey.NorthernKeyPuzzle puzzle = null;
			NorthernKey.Bell westBell = null;
			AudioSource westLoop = null;
			Scene(new[] { "northernKey", "northernKeyBellsRung" }, () =>
			{
				westBell = Bell("West bell", west);
				westLoop = westBell.gameObject.AddComponent<AudioSource>();
				// The 60 s clip outlasts every wait in this test, so the loop can only stop
				// because the bell stops it.
				westLoop.clip = EngineHost.CreateAudioClip("bell_loop", 60f);
				Engine.Set(westBell, "loopingBell", westLoop);
				NorthernKey.Bell eastBell = Bell("East bell", east);
				puzzle = PuzzleRig.Puzzle<NorthernKey.NorthernKeyPuzzle>("northernKey", westBell, eastBell);
			});

			StepTo(west);
			StepTo(Vector3.zero);
			Assert.True(westBell.IsCompleted());
			// A moved camera shows the bell's shake was applied when it was rung.
			Assert.NotEqual(Vector3.zero, camera.CachedTransform.localPosition);
			// Three seconds outlasts the 2.5 s activeTimer, so the west bell has expired by now.
			Engine.Run(3f);
			Assert.False(westBell.IsCompleted());
			// Its ringing loop fades out and stops with it.
			Engine.RunUntil(() => !westLoop.isPlaying, 2f, "the west bell's loop stopped");
			// The east bell is rung alone after the west bell expired, so the puzzle must stay
			// incomplete.
			StepTo(east);
			StepTo(Vector3.zero);
			Engine.Run(0.5f);
			Assert.False(puzzle.Completed);

			// The west bell is rung again while the east bell's 2.5 s window is still open, so
			// both bells are active together.
			StepTo(west);
			StepTo(Vector3.zero);
			Engine.RunUntil(() => puzzle.Completed, 1f, "puzzle completed");
			Assert.True(QuestManager.IsQuest("northernKey", Quest.QuestStatus.Completed));
		}

		private static NorthernKey.Bell Bell(string name, Vector3 at)
		{
			GameObject bellObject = IntroCaveScene.TriggerVolume(null, name, at + Vector3.up, new Vector3(3f, 2f, 3f));
			NorthernKey.Bell bell = bellObject.AddComponent<KeyBell>();
			// This is the window a rung bell stays completed, which the 3 s wait is measured
			// against.
			Engine.Set(bell, "activeTimer", new Timer(2.5f));
			Engine.Set(bell, "shakeIntensity", 0.2f);
			// Each bell reports to the northernKeyBellsRung quest, which is why the scene
			// registers it beside northernKey.
			Engine.Set(bell, "questRef", new QuestReference { Mode = QuestReference.QuestMode.QuestAction, QuestName = "northernKeyBellsRung" });
			return bell;
		}
	}
}
