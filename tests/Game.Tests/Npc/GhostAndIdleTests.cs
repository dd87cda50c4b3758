using UnityEngine;
using Xunit;

namespace Game.Tests.Npc
{
	public class GhostAndIdleTests
	{
		[Fact]
		public void TheGhostStartsItsDialogueWhenThePlayerEntersButNotTwiceAtOnce()
		{
			Engine.Fresh();
			DialoguerDialogues dialogue = NpcRig.Dialogue("");
			Player player = null;
			Engine.Build(() =>
			{
				GhostEvent ghost = NpcRig.TriggerBox<GhostEvent>("Ghost", new Vector3(5, 0, 0), new Vector3(4, 4, 4));
				ghost.dialogue = dialogue;
				player = NpcRig.Player(Vector3.zero);
			});
			int started = 0;
			// Counts every dialogue start from here on.
			Dialoguer.events.onStarted += () => started++;
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal(1, started);

			// Leaving and re-entering while the dialogue still runs must not start it again.
			NpcRig.Walk(player, new Vector3(-5, 0, 0));
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal(1, started);

			// Only after the dialogue has ended does entering start it a second time.
			Dialoguer.ContinueDialogue();
			NpcRig.Walk(player, new Vector3(-5, 0, 0));
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal(2, started);
		}

		[Fact]
		public void TheRandomIdlePicksIdlesInProportionToTheirWeights()
		{
			Engine.Fresh();
			// Fixed seed so the idle picks stay within the counting range below.
			Random.InitState(11);
			MedvinRandomIdle idle = ScriptableObject.CreateInstance<MedvinRandomIdle>();
			Engine.Set(idle, "paramater", "idle");
			// Weights 0, 3 and 1 sum to 4. Index 0 is never picked, and index 1 takes about three
			// quarters, 300 of 400, checked within 270 to 330.
			Engine.Set(idle, "indices", new[]
			{
				new WeightedIdleIndex { idleIndex = 0, weight = 0 },
				new WeightedIdleIndex { idleIndex = 1, weight = 3 },
				new WeightedIdleIndex { idleIndex = 2, weight = 1 },
			});
			RuntimeAnimatorController controller = EngineHost.CreateAnimatorController("Medvin");
			EngineHost.AddAnimatorState(controller, 0, "Idle", 1f);
			EngineHost.AddStateMachineBehaviour(controller, 0, null, idle);

			Animator[] animators = new Animator[400];
			Engine.Build(() =>
			{
				for (int i = 0; i < animators.Length; i++)
				{
					animators[i] = new GameObject("Medvin").AddComponent<Animator>();
					animators[i].runtimeAnimatorController = controller;
				}
			});
			EngineHost.Step();

			int[] counts = new int[3];
			foreach (Animator animator in animators)
			{
				counts[animator.GetInteger("idle")]++;
			}

			Assert.Equal(0, counts[0]);
			Assert.InRange(counts[1], 270, 330);
			Assert.Equal(400, counts[1] + counts[2]);
		}
	}
}
