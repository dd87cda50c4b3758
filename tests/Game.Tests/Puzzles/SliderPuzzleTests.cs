using Quests;
using UnityEngine;
using Xunit;
using Host;

namespace Game.Tests.Puzzles
{
	/// <summary>The puzzles worked through a slider: spinners, key holes, the sewer wheel.</summary>
	public class SliderPuzzleTests : PuzzleScene
	{
		/// <summary>
		/// The spot each test puts its slider at; TakeSlider then hands that slider to the player.
		/// </summary>
		private static readonly Vector3 Stand = new Vector3(0f, 1f, 1f);

		[Fact]
		public void SpinnersTurnedToTheRequiredSymbolCompleteThePuzzle()
		{
			Spinner spinner = null;
			Material west = Glow();
			SpinnerPuzzleW puzzle = null;
			Scene(new[] { "westSpinners" }, () =>
			{
				spinner = new GameObject("Spinner").AddComponent<Spinner>();
				spinner.transform.position = new Vector3(0f, 1f, 6f);
				// States puts the faces a quarter turn apart in list order: North 0, East 90, West
				// 180 and Creator 270 degrees.
				Engine.Set(spinner, "states", States(Spinner.StateType.North, Spinner.StateType.East, Spinner.StateType.West, Spinner.StateType.Creator));
				foreach (string face in new[] { "nMaterial", "eMaterial", "cMaterial" })
				{
					Engine.Set(spinner, face, Slot(new GameObject(face), Glow()));
				}

				// The west face keeps its own material reference so the test can read that face's
				// emission after the spinner lands on West.
				Engine.Set(spinner, "wMaterial", Slot(new GameObject("West face"), west));
				SpinnerObjective objective = new GameObject("Spinner objective").AddComponent<SpinnerObjective>();
				// Creator is not the required face, so the first push must leave the puzzle
				// unsolved.
				Engine.Set(objective, "requiredStateType", Spinner.StateType.West);
				Engine.Set(objective, "spinners", new[] { spinner });
				puzzle = PuzzleRig.Puzzle<SpinnerPuzzleW>("westSpinners", objective);
				IndexSlider slider = PuzzleRig.Slider<IndexSlider>(Stand, puzzle);
				Engine.Set(slider, "output", IndexSlider.OutputMode.Delta);
				// The slider's changes reach the spinner only through this listener.
				OnChanged(slider).AddListener(spinner.Rotate);
			});
			PuzzleRig.TakeSlider(player);
			// Holding the slider stops the player moving, and only the puzzle's completion gives
			// movement back.
			Assert.False(player.MovementAllowed);

			PuzzleRig.Push(KeyCode.D, 2.5f);
			// From North one push lands on Creator, the last face, so the spinner steps backwards
			// through the list and wraps.
			Assert.Equal(Spinner.StateType.Creator, spinner.CurrentState);
			Assert.False(puzzle.Completed);
			PuzzleRig.Push(KeyCode.D, 2.5f);

			Assert.Equal(Spinner.StateType.West, spinner.CurrentState);
			// West sits at index 2, so its rotation is 2 * 90 = 180 degrees about y.
			Assert.True(Quaternion.Angle(spinner.transform.rotation, Quaternion.Euler(0f, 180f, 0f)) < 0.1f);
			Assert.True(west.GetColor("_EmissionColor").r > 0.9f);
			Engine.RunUntil(() => puzzle.Completed, 1f, "puzzle completed");
			Assert.True(QuestManager.IsQuest("westSpinners", Quest.QuestStatus.Completed));
			Engine.RunUntil(() => player.MovementAllowed, 2f, "slider let go when the puzzle completed");
		}

		[Fact]
		public void AKeyHoleTurnedToItsNotchCompletesThePuzzle()
		{
			KeyHole keyHole = null;
			Puzzle puzzle = null;
			Scene(new[] { "westKeyHole" }, () =>
			{
				keyHole = new GameObject("Key hole").AddComponent<KeyHole>();
				// The notch is at index 2 of the key hole's turns.
				Engine.Set(keyHole, "correctIndex", 2);
				puzzle = PuzzleRig.Puzzle<CogRoomPuzzle>("westKeyHole", keyHole);
				IndexSlider slider = PuzzleRig.Slider<IndexSlider>(Stand, puzzle);
				Engine.Set(slider, "output", IndexSlider.OutputMode.Delta);
				OnChanged(slider).AddListener(keyHole.Input);
			});
			PuzzleRig.TakeSlider(player);

			PuzzleRig.Push(KeyCode.A, 1.3f);
			PuzzleRig.Push(KeyCode.D, 1.3f);
			PuzzleRig.Push(KeyCode.D, 0.3f);
			// The left and right pushes cancel out and the short push does not count, so the key
			// hole is still short of its notch.
			Assert.False(keyHole.IsCompleted(), "turned back and forth, then too soon");
			PuzzleRig.Push(KeyCode.D, 1.3f);
			PuzzleRig.Push(KeyCode.D, 1.3f);

			Assert.True(keyHole.IsCompleted());
			Engine.RunUntil(() => puzzle.Completed, 1f, "puzzle completed");
			Assert.True(QuestManager.IsQuest("westKeyHole", Quest.QuestStatus.Completed));
		}

		[Fact]
		public void TheSewerWheelTurnedRoundCompletesThePuzzleAndLightsIt()
		{
			Material glow = Glow();
			GameObject wheel = null;
			SewerPuzzle puzzle = null;
			Scene(new[] { "sewerWheel" }, () =>
			{
				wheel = new GameObject("Sewer wheel");
				wheel.transform.position = new Vector3(0f, 2f, 6f);
				PillarRotator02 rotator = wheel.AddComponent<PillarRotator02>();
				// A full turn of this rotator is 270 degrees about y, and the wheel must end
				// there.
				rotator.rotDistance = new Vector3(0f, 270f, 0f);
				rotator.speed = 1f;
				Engine.Set(rotator, "stopSound", wheel.AddComponent<AudioSource>());
				Engine.Set(rotator, "movingSound", wheel.AddComponent<AudioSource>());
				Engine.Set(rotator, "sunMaterial", Slot(new GameObject("Sun"), Glow()));
				Engine.Set(rotator, "moonMaterial", Slot(new GameObject("Moon"), Glow()));
				SewerPuzzleObjective objective = wheel.AddComponent<SewerPuzzleObjective>();
				puzzle = PuzzleRig.Puzzle<SewerPuzzle>("sewerWheel", objective);
				Engine.Set(puzzle, "rendererMaterial", Slot(puzzle.gameObject, glow));
				// The target emission has a red channel of 2, so only a glow close to full passes
				// the check of above 1.9.
				Engine.Set(puzzle, "emissionColor", Color.white * 2f);
				IndexSlider slider = PuzzleRig.Slider<IndexSlider>(Stand, puzzle);
				Engine.Set(slider, "output", IndexSlider.OutputMode.Delta);
				OnChanged(slider).AddListener(rotator.Input);
			});
			PuzzleRig.TakeSlider(player);

			PuzzleRig.Push(KeyCode.D, 1.5f);

			Assert.True(Mathf.Approximately(wheel.transform.eulerAngles.y, 270f), "wheel at " + wheel.transform.eulerAngles.y);
			Engine.RunUntil(() => puzzle.Completed, 1f, "puzzle completed");
			// Completion happens first and the glow then rises over time, so the test waits just
			// past one second before reading it.
			Engine.Run(1.1f);
			Assert.True(glow.GetColor("_EmissionColor").r > 1.9f, "glow " + glow.GetColor("_EmissionColor"));
			Assert.True(QuestManager.IsQuest("sewerWheel", Quest.QuestStatus.Completed));
		}

		private static IndexSliderUnityEvent OnChanged(IndexSlider slider)
		{
			// onChanged is private on the slider, so it is read through the engine.
			return Engine.Get<IndexSliderUnityEvent>(slider, "onChanged");
		}

		/// <summary>A spinner's faces a quarter turn apart (its serialized private State structs).</summary>
		private static System.Array States(params Spinner.StateType[] faces)
		{
			// State is a private nested type, so it can only be found by reflection.
			System.Type stateType = typeof(Spinner).GetNestedType("State", System.Reflection.BindingFlags.NonPublic);
			System.Array states = System.Array.CreateInstance(stateType, faces.Length);
			for (int i = 0; i < faces.Length; i++)
			{
				// State is a struct, so this is a boxed copy. Its fields must be set before
				// SetValue copies it into the array, because later changes to the box would not
				// reach the array.
				object state = System.Activator.CreateInstance(stateType);
				// A face's rotation is its index times 90, so the fourth face sits at 270 degrees.
				Engine.Set(state, "rotation", i * 90f);
				Engine.Set(state, "type", faces[i]);
				states.SetValue(state, i);
			}

			return states;
		}
	}
}
