using EastTemple;
using Quests;
using UnityEngine;
using Xunit;
using Host;

namespace Game.Tests.Puzzles
{
	/// <summary>The east temple's devices: the door bar, the turning stairs and mid-section, platforms, bridge pieces.</summary>
	public class EastTemplePuzzleTests : PuzzleScene
	{
		private static readonly Vector3 Stand = new Vector3(0f, 1f, 1f);

		[Fact]
		public void TheDoorBarPushedUpItsTrackCompletesTheDoorPuzzle()
		{
			DoorBar bar = null;
			EastTempleDoorPuzzle puzzle = null;
			Scene(new[] { "eastTempleDoor" }, () =>
			{
				bar = new GameObject("Door bar").AddComponent<DoorBar>();
				Engine.Set(bar, "defaultPostion", new Vector3(0f, 1f, 8f));
				Engine.Set(bar, "completedPosition", new Vector3(0f, 5f, 8f));
				// The track runs from y 1 to y 5, so 0.9 of it is reached at y 1 + 0.9 × 4 = 4.6,
				// above the 4.5 checked below.
				Engine.Set(bar, "completedFraction", 0.9f);
				puzzle = PuzzleRig.Puzzle<EastTempleDoorPuzzle>("eastTempleDoor", bar);
				ValueSlider slider = PuzzleRig.Slider<ValueSlider>(Stand, puzzle);
				Engine.Set(slider, "value", 0f);
				Engine.Set(slider, "sensitivity", 0.5f);
				Engine.Get<ValueSliderUnityEvent>(slider, "onChanged").AddListener(bar.Input);
				Engine.Set(slider, "input", BaseSlider.InputDirection.Vertical);
			});
			PuzzleRig.TakeSlider(player);

			EngineHost.HoldKey(KeyCode.W);
			Engine.Run(1f);
			// After one second of W the bar is near halfway, y 3 = 1 + 0.5 × 4, short of
			// completion.
			Assert.InRange(bar.transform.position.y, 2.6f, 3.4f);
			Assert.False(bar.IsCompleted());
			Engine.RunUntil(() => puzzle.Completed, 2f, "puzzle completed");
			EngineHost.ReleaseKey(KeyCode.W);

			Assert.True(bar.transform.position.y > 4.5f);
			Assert.True(QuestManager.IsQuest("eastTempleDoor", Quest.QuestStatus.Completed));
		}

		[Fact]
		public void TheStairAndTheMidSectionTurnWithTheSlider()
		{
			RotatingStair stair = null;
			RotatingMidSection midSection = null;
			Scene(new string[0], () =>
			{
				stair = new GameObject("Stair").AddComponent<RotatingStair>();
				midSection = new GameObject("Mid-section").AddComponent<RotatingMidSection>();
				IndexSlider slider = PuzzleRig.Slider<IndexSlider>(Stand);
				// Delta output sends the change in index, and both pieces take the same event.
				Engine.Set(slider, "output", IndexSlider.OutputMode.Delta);
				IndexSliderUnityEvent changed = Engine.Get<IndexSliderUnityEvent>(slider, "onChanged");
				changed.AddListener(stair.Input);
				changed.AddListener(midSection.Input);
			});
			PuzzleRig.TakeSlider(player);

			PuzzleRig.Push(KeyCode.D, 1.2f);
			// One D push turns the stair 180 degrees about x and the mid-section 90 degrees about
			// y. The A push below undoes both.
			Assert.True(Quaternion.Angle(stair.transform.rotation, Quaternion.Euler(180f, 0f, 0f)) < 0.5f, "stair " + stair.transform.eulerAngles);
			Assert.True(Quaternion.Angle(midSection.transform.rotation, Quaternion.Euler(0f, 90f, 0f)) < 0.5f, "mid-section " + midSection.transform.eulerAngles);

			PuzzleRig.Push(KeyCode.A, 1.2f);
			Assert.True(Quaternion.Angle(stair.transform.rotation, Quaternion.identity) < 0.5f, "stair " + stair.transform.eulerAngles);
			Assert.True(Quaternion.Angle(midSection.transform.rotation, Quaternion.identity) < 0.5f, "mid-section " + midSection.transform.eulerAngles);
		}

		[Fact]
		public void APlatformRisesOnlyTurnedTheWayItsTrackAllows()
		{
			Platform platform = null;
			Scene(new string[0], () =>
			{
				platform = new GameObject("Platform").AddComponent<Platform>();
				platform.transform.position = new Vector3(0f, 0f, 10f);
				// The first range is y 0 only, entered by turning, with no 90 degree turn. The
				// second is y 1 to 4, not entered by turning, and allows the 90 degree turn.
				platform.ranges = new[] { Range(0f, 0f, true, false), Range(1f, 4f, false, true) };
				ValueSlider slider = PuzzleRig.Slider<ValueSlider>(Stand);
				Engine.Set(slider, "input", BaseSlider.InputDirection.Both);
				Engine.Get<ValueSliderUnityEvent>(slider, "onChanged").AddListener(platform.Input);
			});
			PuzzleRig.TakeSlider(player);

			PuzzleRig.Push(KeyCode.W, 0.2f);
			// Unturned, W leaves the platform exactly where it was.
			Assert.Equal(0f, platform.transform.position.y);
			PuzzleRig.Push(KeyCode.D, 1.5f);
			Assert.Equal(90, Mathf.RoundToInt(platform.transform.eulerAngles.y));
			PuzzleRig.Push(KeyCode.W, 0.2f);
			PuzzleRig.Push(KeyCode.W, 0.2f);

			// After the quarter turn, the two W pushes must bring it to exactly y 2.
			Assert.Equal(2f, platform.transform.position.y);
		}

		private static VectorRange Range(float from, float to, bool canRotate, bool allow90)
		{
			VectorRange range = new VectorRange();
			Engine.Set(range, "start", new Vector3(0f, from, 10f));
			Engine.Set(range, "end", new Vector3(0f, to, 10f));
			Engine.Set(range, "canRotateIn", canRotate);
			Engine.Set(range, "allow90Rotation", allow90);
			return range;
		}

		[Fact]
		public void BridgePiecesAppearWhileTheLanternShowsNearby()
		{
			GameObject visual = null;
			Scene(new string[0], () =>
			{
				GameObject piece = new GameObject("Bridge piece");
				piece.transform.position = new Vector3(0f, 0f, 8f);
				visual = new GameObject("Visual");
				visual.transform.SetParent(piece.transform, false);
				BridgePiece bridge = piece.AddComponent<BridgePiece>();
				Engine.Set(bridge, "visual", visual);
				Engine.Set(bridge, "collider", piece.AddComponent<BoxCollider>());
				Engine.Set(bridge, "bridgeMaterial", Slot(piece, Glow()));
				Engine.Set(bridge, "bridgeGlowMaterial", Slot(visual, Glow()));
			});
			Engine.Run(0.5f);
			// While hidden the visual sits one unit below the piece, and while shown it sits at
			// the piece.
			Assert.Equal(Vector3.down, visual.transform.localPosition);

			PlayerRig.RaiseLantern(player);
			Engine.Run(0.5f);
			Assert.Equal(Vector3.zero, visual.transform.localPosition);

			EngineHost.PressKey(KeyCode.F);
			Engine.RunUntil(() => !player.LanternWrapper.IsShowing, 2f, "lantern lowered");
			Engine.Run(0.5f);
			Assert.Equal(Vector3.down, visual.transform.localPosition);

			// Something else comes into range while the player stays there: the lantern still shows the piece.
			GameObject crate = new GameObject("Crate");
			crate.transform.position = new Vector3(3f, 1f, 10f);
			crate.AddComponent<BoxCollider>();
			crate.AddComponent<Rigidbody>().isKinematic = true;
			// The crate gets time to register before the lantern goes up again.
			Engine.Run(0.2f);
			PlayerRig.RaiseLantern(player);
			Engine.Run(0.5f);
			Assert.Equal(Vector3.zero, visual.transform.localPosition);
		}
	}
}
