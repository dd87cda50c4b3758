using Host;
using System.Collections.Generic;
using NorthernTemple;
using UnityEngine;
using Xunit;

namespace Game.Tests.Players
{
	/// <summary>The player works the world with the lantern raised and the interact key.</summary>
	public class PlayerInteractionTests
	{
		private global::Player player;

		/// <summary>
		/// The pooled names go to the rig. The pillar test passes lightBubble because the source
		/// pillar draws from that pool.
		/// </summary>
		private void Scene(System.Action more, params string[] pooled)
		{
			PlayerRig.Fresh(pooled);
			player = PlayerRig.Standing(400f, more, out _);
		}

		[Fact]
		public void AnActivatorSwitchesOnlyWhenItsPredicatesPass()
		{
			Trigger activator = null;
			LightPillar source = null;
			LightPillar gate = null;
			var events = new List<string>();
			Scene(() =>
			{
				gate = new GameObject("Gate pillar").AddComponent<LightPillar>();
				gate.transform.position = new Vector3(6f, 1f, 0f);
				source = new GameObject("Source pillar").AddComponent<LightPillar>();
				source.transform.position = new Vector3(12f, 1f, 0f);
				Engine.Set(source, "pooledObjectName", "lightBubble");
				Engine.Set(source, "branches", new[] { gate });
				source.gameObject.AddComponent<AutoFire>();

				activator = IntroCaveScene.TriggerVolume(null, "Activator", new Vector3(0f, 1f, 1f), new Vector3(3f, 3f, 3f)).AddComponent<Trigger>();
				// The single predicate comes from the gate pillar and is expected to pass only
				// while the gate receives light.
				Engine.Set(activator, "predicates", new List<ITriggerPredicateContainer> { PlayerRig.Container<ITriggerPredicateContainer>(gate) });
				activator.OnSuccess.AddListener(e => events.Add("success"));
				activator.OnFailure.AddListener(e => events.Add("failure"));
				activator.OnTrigger.AddListener(e => events.Add("trigger"));
			}, "lightBubble");
			// Before the lantern is claimed, the lantern key does nothing (pressed after the lantern's
			// first second, in which it takes no key).
			Engine.Run(1f);
			EngineHost.PressKey(KeyCode.F);
			Engine.Run(1.1f);
			Assert.False(player.LanternWrapper.IsShowing);
			Assert.False(player.HasInteraction());
			PlayerRig.RaiseLantern(player);
			Assert.True(player.HasInteraction());

			EngineHost.PressKey(KeyCode.E);
			// Waiting for Grounded as well lets the interaction finish before the next press.
			Engine.RunUntil(() => events.Count > 0 && player.IsInState("Grounded"), 1f, "interacted");
			// A failed check raises only OnFailure, and OnTrigger does not fire.
			Assert.Equal(new[] { "failure" }, events);
			Assert.False(activator.State);

			source.PowerUp();
			Engine.RunUntil(() => gate.IsReceiving(), 3f, "light reaches the gate pillar");
			events.Clear();
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => events.Count > 0 && player.IsInState("Grounded"), 1f, "interacted");
			// On success, OnSuccess fires before OnTrigger.
			Assert.Equal(new[] { "success", "trigger" }, events);
			Assert.True(activator.State);
			// The activator becomes unavailable a moment after it fires, not in the same frame.
			Engine.Run(0.2f);
			Assert.Equal(InteractableTrigger.TriggerAvailability.Unavailable, activator.Availability);
			Assert.False(player.HasInteraction());
		}

		[Fact]
		public void ALanternPedestalTakesThePlayerToItsSideForTheActivation()
		{
			LanternActivatorTrigger pedestal = null;
			Scene(() =>
			{
				GameObject stand = IntroCaveScene.TriggerVolume(null, "Pedestal", new Vector3(0f, 0f, 3f), new Vector3(6f, 4f, 6f));
				GameObject model = new GameObject("Pedestal model");
				model.transform.SetParent(stand.transform, false);
				model.AddComponent<MeshRenderer>().sharedMaterials = new[] { Material(), Material(), Material() };
				model.AddComponent<Animator>();
				pedestal = stand.AddComponent<LanternActivatorTrigger>();
				Trigger trigger = stand.AddComponent<Trigger>();
				trigger.OnInteract.AddListener(e => pedestal.UseLanternTrigger());
			});
			PlayerRig.RaiseLantern(player);

			EngineHost.PressKey(KeyCode.E);
			Engine.Run(1.5f);
			// The player is placed playerAnchorDistance in front of the pedestal at standing
			// height 0.85. With a distance of 1 that is (0, 0.85, 2).
			Assert.True(Vector3.Distance(player.transform.position, new Vector3(0f, 0.85f, 3f - pedestal.playerAnchorDistance)) < 0.05f, "at " + player.transform.position);
			Assert.True(Vector3.Angle(player.transform.forward, Vector3.forward) < 1f, "faces " + player.transform.forward);
			Assert.False(player.MovementAllowed);

			Engine.RunUntil(() => player.MovementAllowed, 6f, "movement given back");
			Assert.True(player.JumpingAllowed && player.ChangeStateAllowed);
		}

		[Fact]
		public void ThePromptShowsWhileAnInteractionIsInReach()
		{
			InteractionElement prompt = null;
			var shown = new List<string>();
			Scene(() =>
			{
				Trigger activator = IntroCaveScene.TriggerVolume(null, "Activator", new Vector3(0f, 1f, 1f), new Vector3(3f, 3f, 3f)).AddComponent<Trigger>();
				Interactions.Interaction interaction = activator.Interaction;
				interaction.Act = "Activate";
				Engine.Set(activator, "interaction", interaction);
				prompt = InGameUi.BuildInteractionPrompt(null);
			});
			// The handlers are added after the scene is built, so only changes from here on are
			// recorded.
			prompt.OnShow += () => shown.Add(prompt.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
			prompt.OnHide += () => shown.Add("hidden");

			PlayerRig.RaiseLantern(player);
			// The player already stands inside the activator's volume, so raising the lantern
			// shows the prompt at once.
			Assert.Equal(new[] { "Activate" }, shown);

			// The lantern takes no key in its first second, so F is pressed after it.
			Engine.Run(1f);
			EngineHost.PressKey(KeyCode.F);
			Engine.RunUntil(() => !player.LanternWrapper.IsShowing, 2f, "lantern lowered");
			Assert.Equal(new[] { "Activate", "hidden" }, shown);
		}

		private static Material Material()
		{
			return new Material((Shader)null);
		}
	}
}
