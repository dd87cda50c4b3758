using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DarkTonic.MasterAudio;
using Host;
using UnityEngine;
using WellFired;
using Xunit;

namespace Game.Tests.Npc
{
	public class SpeakingNpcTests
	{
		/// <summary>An NPC as its prefab holds it: a trigger around it, its animator, and its one dialogue option.</summary>
		private static T Npc<T>(Vector3 position, DialoguerDialogues dialogue, out Animator animator) where T : AbstractNPC
		{
			T npc = NpcRig.TriggerBox<T>("Medvin", position, new Vector3(4, 4, 4));
			animator = npc.gameObject.AddComponent<Animator>();
			npc.Options.Add(NpcRig.Option(dialogue, "MetMedvin"));
			return npc;
		}

		[Fact]
		public void TheNpcLocksAndTurnsToThePlayerForItsDialogueAndReleasesItAtTheEnd()
		{
			Engine.Fresh();
			NpcRig.Quests("MetMedvin");
			DialoguerDialogues dialogue = NpcRig.Dialogue("", "");
			Player player = null;
			SpeakingNPC npc = null;
			Animator animator = null;
			CameraController camera = null;
			Engine.Build(() =>
			{
				camera = NpcRig.CinemaScene(NpcRig.Mixer(new[] { "Standard" }));
				NpcRig.Sounds("medvin_hello");
				npc = Npc<SpeakingNPC>(new Vector3(0, 0, 3), dialogue, out animator);
				Engine.Set(npc, "speakingAnimation", MenuParts.Trigger(animator, "Speak"));
				Engine.Set(npc, "stopSpeakingAnimation", MenuParts.Trigger(animator, "StopSpeaking"));
				Engine.Set(npc, "audioGroupName", "medvin_hello");
				Engine.Set(npc, "useCameraLocation", true);
				Engine.Set(npc, "cameraLocation", new CameraLocation(new Vector3(3, 2, 3), Vector3.left));
				player = NpcRig.Player(new Vector3(0, 0, -5));
				player.transform.rotation = Quaternion.LookRotation(Vector3.right);
			});
			Engine.Run(0.1f);
			int finished = 0;
			npc.OnFinishedSpeaking += n => finished++;

			NpcRig.Walk(player, new Vector3(0, 0, 6));
			Assert.True(player.HasInteraction());
			NpcRig.Interact(player);

			Assert.False(player.AllowInput);
			Assert.False(player.ChangeStateAllowed);
			Assert.True(player.JumpAbility.Locked);
			Assert.True(player.LanternAbility.Locked);
			Assert.True(animator.GetBool("Speak"));
			Assert.Contains("medvin_hello", MasterAudioHost.PlayedSounds);
			Assert.False(player.HasInteraction());
			Assert.Equal(CameraController.Mode.Manual, camera.CurrentMode);
			Engine.Run(1.1f);
			Assert.True(Vector3.Angle(player.transform.forward, Vector3.forward) < 1f);
			Assert.True(Vector3.Distance(new Vector3(3, 2, 3), camera.Position) < 0.01f);

			Dialoguer.ContinueDialogue();
			Dialoguer.ContinueDialogue();
			Assert.Equal(1, finished);
			Assert.True(player.HasInteraction());
			// The camera flies back for a second while the player stays locked.
			Engine.Run(0.5f);
			Assert.False(player.AllowInput);
			Engine.Run(0.7f);
			Assert.True(player.AllowInput);
			Assert.False(player.JumpAbility.Locked);
			Assert.False(player.LanternAbility.Locked);
			Assert.True(animator.GetBool("StopSpeaking"));
			Assert.False(animator.GetBool("Speak"));
			Assert.Equal(CameraController.Mode.Automatic, camera.CurrentMode);
		}

		[Fact]
		public void TheSpiritWalksStopsAtItsNpcsNodeAndWalksOnOnceTheNpcHasSpoken()
		{
			Engine.Fresh();
			NpcRig.Quests("MetMedvin");
			DialoguerDialogues dialogue = NpcRig.Dialogue("");
			Player player = null;
			BezierControlPointWalker walker = null;
			Engine.Build(() =>
			{
				Animator animator;
				CinematicNPC npc = Npc<CinematicNPC>(new Vector3(0, 0, 13), dialogue, out animator);
				player = NpcRig.Player(new Vector3(0, 0, 11));
				SpiritKarah spirit = NpcRig.TriggerBox<SpiritKarah>("Karah", Vector3.zero, new Vector3(4, 4, 4));
				walker = spirit.gameObject.AddComponent<BezierControlPointWalker>();
				Engine.Set(walker, "controlPoints", new[] { new Vector3(0, 0, 10), new Vector3(0, 0, 20) });
				Engine.Set(walker, "speed", 5f);
				Engine.Set(spirit, "walker", walker);
				Engine.Set(spirit, "nodeNpcs", new[] { Engine.Set(new SpiritKarah.NodeConnectedNPC(), "npc", npc) });
			});
			Engine.Run(1f);
			Assert.InRange(walker.transform.position.z, 4f, 6f);

			// At its NPC's node it waits, though the player stands beside it, until the NPC has spoken.
			Engine.Run(3f);
			Assert.Equal(new Vector3(0, 0, 10), walker.transform.position);
			NpcRig.Interact(player);
			Dialoguer.ContinueDialogue();
			Engine.RunUntil(() => walker.transform.position == new Vector3(0, 0, 20), 3f, "the spirit walked on to its next node");
		}

		/// <summary>A camera shot of a cinematic NPC as its inspector holds it.</summary>
		private static DialogueSequence Shot(string key, USSequencer sequence)
		{
			// The struct is boxed so the serialized key set on it stays.
			object shot = new DialogueSequence { Sequence = sequence };
			Engine.Set(shot, "metadataKey", key);
			return (DialogueSequence)shot;
		}

		[Fact]
		public void TheCinematicNpcPlaysTheCameraShotOfEachTaggedLine()
		{
			Engine.Fresh();
			NpcRig.Quests("MetMedvin");
			DialoguerDialogues dialogue = NpcRig.Dialogue("cs:wide", "mood:calm", "cs:close");
			Player player = null;
			USSequencer wide = null;
			USSequencer close = null;
			Engine.Build(() =>
			{
				Animator animator;
				CinematicNPC npc = Npc<CinematicNPC>(new Vector3(0, 0, 3), dialogue, out animator);
				wide = NpcRig.Sequence("WideShot", 10f);
				close = NpcRig.Sequence("CloseShot", 10f);
				Engine.Set(npc, "cameraSequences", new[] { Shot("wide", wide), Shot("close", close) });
				Engine.Set(npc, "hidePlayerOnInteract", true);
				player = NpcRig.Player(new Vector3(0, 0, -5));
			});
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(0, 0, 6));
			NpcRig.Interact(player);
			Assert.False(player.AllowInput);
			Assert.False(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
			Assert.True(wide.IsPlaying);
			Assert.False(close.IsPlaying);

			// A line without a shot keeps the current one.
			Dialoguer.ContinueDialogue();
			Engine.Run(0.1f);
			Assert.True(wide.IsPlaying);

			Dialoguer.ContinueDialogue();
			Assert.False(wide.IsPlaying);
			Assert.True(close.IsPlaying);

			Dialoguer.ContinueDialogue();
			Assert.False(close.IsPlaying);
			EngineHost.Step();
			Assert.True(player.AllowInput);
			Assert.True(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
			Assert.True(player.HasInteraction());
		}

		[Fact]
		public void TheBehaviourNpcTellsItsTreeWhenTheTalkStartsAndEnds()
		{
			Engine.Fresh();
			NpcRig.Quests("MetMedvin");
			DialoguerDialogues dialogue = NpcRig.Dialogue("");
			Player player = null;
			BehaviorNPC npc = null;
			BehaviorTree tree = null;
			Engine.Build(() =>
			{
				Animator animator;
				npc = Npc<BehaviorNPC>(new Vector3(0, 0, 3), dialogue, out animator);
				// The NPC faces away from where the player comes from.
				npc.transform.rotation = Quaternion.LookRotation(Vector3.forward);
				tree = npc.gameObject.AddComponent<BehaviorTree>();
				Engine.Set(npc, "behavior", tree);
				Engine.Set(npc, "behaviorStartTalkEvent", "StartTalk");
				Engine.Set(npc, "behaviorEndTalkEvent", "EndTalk");
				player = NpcRig.Player(new Vector3(0, 0, -5));
			});
			List<string> received = new List<string>();
			tree.RegisterEvent("StartTalk", () => received.Add("StartTalk"));
			tree.RegisterEvent("EndTalk", () => received.Add("EndTalk"));
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(0, 0, 6));
			NpcRig.Interact(player);
			Assert.Equal(new[] { "StartTalk" }, received);
			Engine.Run(0.6f);
			Assert.True(Vector3.Angle(npc.transform.forward, Vector3.back) < 1f);

			Dialoguer.ContinueDialogue();
			Assert.Equal(new[] { "StartTalk", "EndTalk" }, received);
			EngineHost.Step();
			Assert.True(player.AllowInput);
		}
	}
}
