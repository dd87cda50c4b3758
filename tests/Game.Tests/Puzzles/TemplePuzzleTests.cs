/*
 * Covers two temple puzzles. In the east key test, a falling player switches to flying, and a
 * one-second cinematic opens two siphon rings in the flight's path; passing both completes the
 * eastKey quest. In the light network test, a chain of pillars leads from a source through a relay
 * to a selector with two branches. A slider in delta mode feeds the selector's input, and only the
 * right pillar's light satisfies the gate that opens a bridge. Both tests step the engine until
 * their conditions hold, and each wait has a time limit.
 */
using Host;
using EastKey;
using NorthernTemple;
using Quests;
using System.Collections.Generic;
using UnityEngine;
using WellFired;
using Xunit;

namespace Game.Tests.Puzzles
{
	/// <summary>The east key's siphon rings and the northern temple's light network.</summary>
	public class TemplePuzzleTests : PuzzleScene
	{
		[Fact]
		public void FlyingThroughTheOpenedSiphonRingsCompletesTheEastKey()
		{
			var rings = new List<SiphonActivator>();
			EasternKeyPuzzle puzzle = null;
			USSequencer cinematic = null;
			// This test builds its own scene instead of calling Scene, because the player has to
			// start 200 units up to be falling.
			PlayerRig.Fresh();
			PuzzleRig.Quests("eastKey");
			Engine.Build(() =>
			{
				IntroCaveScene.Floor(null, 0f, 2000f);
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 200f, 0f));
				PlayerPrefab.BuildCamera(player.transform);
				// Each ring's open event sits in a timeline inside a timeline container under the
				// sequencer, so playing the cinematic is what opens the rings.
				cinematic = new GameObject("Opening cinematic").AddComponent<USSequencer>();
				cinematic.Duration = 1f;
				GameObject container = new GameObject("Siphons");
				container.transform.SetParent(cinematic.transform, false);
				container.AddComponent<USTimelineContainer>();
				GameObject timeline = new GameObject("Events");
				timeline.transform.SetParent(container.transform, false);
				timeline.AddComponent<USTimelineEvent>();
				foreach (float z in new[] { 35f, 70f })
				{
					// The rings are 30 by 30 but only 4 deep, placed at z 35 and 70, five units
					// below the player's start height.
					SiphonActivator ring = IntroCaveScene.TriggerVolume(null, "Siphon ring", new Vector3(0f, 195f, z), new Vector3(30f, 30f, 4f)).AddComponent<SiphonActivator>();
					Engine.Set(ring, "beam", new GameObject("Beam"));
					rings.Add(ring);
					GameObject open = new GameObject("Open");
					open.transform.SetParent(timeline.transform, false);
					USSiphonActivatorOpen opening = open.AddComponent<USSiphonActivatorOpen>();
					opening.siphonActivator = ring;
					opening.open = true;
				}

				puzzle = PuzzleRig.Puzzle<EasternKeyPuzzle>("eastKey", rings[0], rings[1]);
			});
			Engine.RunUntil(() => player.IsInState("Freefalling"), 2f, "falling");
			EngineHost.PressKey(KeyCode.E);
			// The E press during the fall switches the player to flying. The rings are only opened
			// after this, by the cinematic.
			Engine.RunUntil(() => player.IsInState("Flying"), 0.5f, "flying");

			cinematic.Play();
			Engine.RunUntil(() => rings[0].IsCompleted(), 5f, "first ring passed");
			// Passing one ring is not enough: the puzzle waits for both rings it was given.
			Assert.False(puzzle.Completed);
			Engine.RunUntil(() => puzzle.Completed, 5f, "second ring passed");
			Assert.True(QuestManager.IsQuest("eastKey", Quest.QuestStatus.Completed));
		}

		[Fact]
		public void TheLightNetworkCarriesLightWhereTheSelectorPointsAndOpensTheBridge()
		{
			LightPillar left = null;
			LightPillar right = null;
			LightPillar source = null;
			LightSelector selector = null;
			GameObject bridgeWalk = null;
			Animator bridgeAnimator = null;
			ActivationBridge bridge = null;
			Scene(new string[0], () =>
			{
				source = Pillar<LightPillar>("Source", new Vector3(0f, 1f, 30f));
				// The source pillar gets an AutoFire component as well.
				source.gameObject.AddComponent<AutoFire>();
				LightRelay relay = Pillar<LightRelay>("Relay", new Vector3(0f, 1f, 20f));
				selector = Pillar<LightSelector>("Selector", new Vector3(0f, 1f, 10f));
				left = Pillar<LightPillar>("Left", new Vector3(-10f, 1f, 10f));
				right = Pillar<LightPillar>("Right", new Vector3(10f, 1f, 10f));
				// Light flows source, relay, selector, then whichever of left and right the
				// selector's index picks.
				Engine.Set(source, "branches", new LightPillar[] { relay });
				Engine.Set(relay, "branches", new LightPillar[] { selector });
				Engine.Set(selector, "branches", new[] { left, right });
				// With maxIndex 1 the selector has two choices: 0 for left and 1 for right.
				Engine.Set(selector, "maxIndex", 1);

				IndexSlider slider = PuzzleRig.Slider<IndexSlider>(new Vector3(0f, 1f, 1f));
				// In delta mode the slider reports changes, which are passed straight into
				// selector.Input.
				Engine.Set(slider, "output", IndexSlider.OutputMode.Delta);
				Engine.Get<IndexSliderUnityEvent>(slider, "onChanged").AddListener(selector.Input);

				GameObject bridgeObject = new GameObject("Bridge");
				bridgeWalk = new GameObject("Walkway");
				bridge = bridgeObject.AddComponent<ActivationBridge>();
				bridgeAnimator = bridgeObject.AddComponent<Animator>();
				Engine.Set(bridge, "openTrigger", MenuParts.Trigger(bridgeAnimator, "Open"));
				Engine.Set(bridge, "closeTrigger", MenuParts.Trigger(bridgeAnimator, "Close"));
				Engine.Set(bridge, "collider", bridgeWalk);
				Trigger gate = IntroCaveScene.TriggerVolume(null, "Bridge activator", new Vector3(0f, 1f, -20f), new Vector3(3f, 3f, 3f)).AddComponent<Trigger>();
				// The gate only succeeds while the right pillar is receiving, so the bridge opens
				// only after the selector has been moved.
				gate.AddPredicate(right);
				gate.OnSuccess.AddListener(e => bridge.Open());
			}, "lightBubble", "lightBubble", "lightBubble", "lightBubble", "lightBubble", "lightBubble");
			Assert.False(bridgeWalk.activeSelf);

			source.PowerUp();
			// The selector starts at index 0, so the light reaches the left pillar and not the
			// right.
			Engine.RunUntil(() => left.IsReceiving(), 5f, "light reaches the left pillar");
			Assert.False(right.IsReceiving());
			Assert.True(selector.Passes());

			PuzzleRig.TakeSlider(player);
			// Holding D for 1.5 s moves the slider far enough to switch the selector to the right
			// pillar.
			PuzzleRig.Push(KeyCode.D, 1.5f);
			Engine.RunUntil(() => right.IsReceiving(), 5f, "light reaches the right pillar");
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => player.MovementAllowed, 2f, "slider let go");

			StepTo(new Vector3(0f, 0f, -20f));
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => bridgeWalk.activeSelf, 1f, "bridge opened");

			bridge.Toggle();
			// Toggle on an opened bridge closes it: the Close parameter is set and the walkway is
			// deactivated.
			Assert.True(bridgeAnimator.GetBool("Close"));
			Assert.False(bridgeWalk.activeSelf);
		}

		private static T Pillar<T>(string name, Vector3 at) where T : LightPillar
		{
			T pillar = new GameObject(name).AddComponent<T>();
			pillar.transform.position = at;
			Engine.Set(pillar, "pooledObjectName", "lightBubble");
			return pillar;
		}
	}
}
