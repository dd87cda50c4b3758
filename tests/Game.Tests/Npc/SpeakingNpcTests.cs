/*
 * Drives speaking NPCs through whole conversations: a fox in a new game session, a spirit that
 * waits at an NPC's node, a cinematic NPC whose lines pick camera shots, and a behaviour NPC that
 * sends events to its tree. Dialogues are built as Dialoguer phase lists or by the NpcRig helper.
 * They are moved along by Dialoguer.ContinueDialogue or read frame by frame through
 * QuestsRig.RunReading. The checks cover input and ability locks, camera modes, animator bools,
 * played sounds, the quest states the talk sets, and whether the player can interact afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DarkTonic.MasterAudio;
using DialoguerEditor;
using Host;
using Quests;
using TMPro;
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
			// Each NPC gets a 4-unit trigger cube named Medvin. Its single option pairs the
			// dialogue with MetMedvin, the quest name the tests pass to NpcRig.Quests.
			T npc = NpcRig.TriggerBox<T>("Medvin", position, new Vector3(4, 4, 4));
			animator = npc.gameObject.AddComponent<Animator>();
			npc.Options.Add(NpcRig.Option(dialogue, "MetMedvin"));
			return npc;
		}

		[Fact]
		public void InANewGameTheFoxShowsItsPromptLocksAndTurnsThePlayerToItTalksByQuestStateLineByLineSetsItsQuestsAndGivesControlBack()
		{
			// The camera shot point is 3 units ahead of spawn, raised 2 and shifted 3 sideways.
			// Later the shot is checked by the camera's distance from this point.
			Vector3 shot = MenusRig.AheadOfSpawn(3f) + new Vector3(3f, 2f, 0f);
			SpeakingNPC fox = null;
			Animator foxAnimator = null;
			System.Action level = () =>
			{
				// Beside the way ahead: the player walking on comes into its reach at its side.
				GameObject npc = IntroCaveScene.TriggerVolume(null, "Fox", MenusRig.AheadOfSpawn(4f) + new Vector3(1.2f, 0f, 0f), new Vector3(3f, 2f, 3f));
				foxAnimator = npc.AddComponent<Animator>();
				fox = npc.AddComponent<SpeakingNPC>();
				Engine.Set(fox, "interaction", new Interactions.Interaction("Talk"));
				Engine.Set(fox, "speakingAnimation", MenuParts.Trigger(foxAnimator, "Speak"));
				Engine.Set(fox, "stopSpeakingAnimation", MenuParts.Trigger(foxAnimator, "StopSpeaking"));
				Engine.Set(fox, "audioGroupName", "fox_hello");
				Engine.Set(fox, "useCameraLocation", true);
				Engine.Set(fox, "cameraLocation", new CameraLocation(shot, Vector3.left));
				// The fox's only option needs Intro on its introCaveExit quest, which the test
				// sets right after the session starts.
				fox.Options.Add(new DialogueOption { Dialogue = (DialoguerDialogues)0, Prerequisite = DialogueOption.PrerequisiteType.OnQuest, GraphName = "Intro", QuestName = "introCaveExit" });
			};
			// Phase indices: 0 is the greeting, 1 the quest branch, 2 and 3 the two replies, 4 and
			// 5 the quest setters, and 6 the end. The branch sends an Undiscovered vMeetKarah to 2
			// and a Completed one to 3. Both replies lead to 4, which completes enteredVoid and
			// goes on to 5, which puts Intro on talkToFox.
			DialogueEditorDialogueObject talk = QuestsRig.Dialogue("Fox",
				DialogueContent.Text("Hello, traveller.", 1),
				new DialogueEditorPhaseObject
				{
					type = DialogueEditorPhaseTypes.BranchedQuestTextPhase,
					text = "Have we met?",
					choices = new List<string> { "No", "Yes" },
					questTypes = new List<DialogueEditorQuestTypes> { DialogueEditorQuestTypes.QuestStatus, DialogueEditorQuestTypes.QuestStatus },
					questStatuses = new List<Quest.QuestStatus> { Quest.QuestStatus.Undiscovered, Quest.QuestStatus.Completed },
					questNames = new List<string> { "vMeetKarah", "vMeetKarah" },
					graphNames = new List<string> { "", "" },
					outs = new List<int> { 2, 3 }
				},
				DialogueContent.Text("Nice to meet you.", 4),
				DialogueContent.Text("Good to see you again.", 4),
				new DialogueEditorPhaseObject
				{
					type = DialogueEditorPhaseTypes.SetQuestPhase,
					questType = DialogueEditorQuestTypes.QuestStatus,
					questName = "enteredVoid",
					questStatus = Quest.QuestStatus.Completed,
					outs = new List<int> { 5 }
				},
				new DialogueEditorPhaseObject
				{
					type = DialogueEditorPhaseTypes.SetQuestPhase,
					questType = DialogueEditorQuestTypes.OnQuest,
					graphName = "Intro",
					questName = "talkToFox",
					outs = new List<int> { 6 }
				},
				DialogueContent.End());
			// The first action builds the fox in the level. The second loads the dialogue and
			// registers the fox_hello sound group.
			using (MenusRig.StartSession(level, () =>
			{
				QuestsRig.Dialogues(talk);
				MasterAudioHost.RegisterSoundGroups("fox_hello");
			}))
			{
				// A Completed vMeetKarah picks the second reply, and continuing introCaveExit
				// meets the fox's prerequisite.
				QuestManager.SetQuest("vMeetKarah", Quest.QuestStatus.Completed);
				QuestManager.Continue("Intro", "introCaveExit");
				Player player = Player.Instance;
				CameraController camera = CameraController.Instance;
				TextMeshProUGUI prompt = Object.FindObjectOfType<InteractionElement>().GetComponentInChildren<TextMeshProUGUI>();
				DialogueBox box = Object.FindObjectOfType<DialogueBox>();
				TextMeshProUGUI line = box.GetComponentInChildren<TextMeshProUGUI>();
				int soundsBefore = MasterAudioHost.PlayedSounds.Count;
				int finished = 0;
				// Counts OnFinishedSpeaking, so the test can assert that the talk ends exactly
				// once.
				fox.OnFinishedSpeaking += n => finished++;

				// Holding W walks the player into the fox's trigger at its side. The prompt then
				// shows the interaction's Talk label, and E starts the talk.
				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => player.HasInteraction(), 3f, "the player walked up to the fox");
				EngineHost.ReleaseKey(KeyCode.W);
				Assert.Equal("Talk", prompt.text);
				Engine.Run(0.2f);
				EngineHost.PressKey(KeyCode.E);
				Engine.RunUntil(() => box.IsShowing, 1f, "the dialogue box shown");
				// While the box shows, input, jump and lantern are locked. The fox plays Speak and
				// its hello sound, the prompt is gone, and the camera is in manual mode for the
				// shot.
				Assert.False(player.AllowInput);
				Assert.True(player.JumpAbility.Locked);
				Assert.True(player.LanternAbility.Locked);
				Assert.True(foxAnimator.GetBool("Speak"));
				Assert.Contains("fox_hello", MasterAudioHost.PlayedSounds);
				Assert.False(player.HasInteraction());
				Assert.Equal(CameraController.Mode.Manual, camera.CurrentMode);

				var shown = new List<string>();
				bool shotReached = false;
				// Each frame records the line text whenever it changes, so partly revealed text
				// such as Hello appears too. It also notes whether the camera ever reached the
				// shot. Reading stops when the box closes.
				QuestsRig.RunReading(() =>
				{
					if (shown.Count == 0 || shown[shown.Count - 1] != line.text)
					{
						shown.Add(line.text);
					}

					shotReached |= Vector3.Distance(shot, camera.Position) < 0.01f;
					return !box.IsShowing;
				}, 20f, "the talk ended");

				// Letter by letter, line after line, the branch its quest says.
				Assert.Contains("Hello", shown);
				// Nice to meet you never shows, because vMeetKarah is Completed.
				Assert.DoesNotContain("Nice to meet you.", shown);
				Assert.True(shown.IndexOf("Hello, traveller.") < shown.IndexOf("Have we met?"));
				Assert.True(shown.IndexOf("Have we met?") < shown.IndexOf("Good to see you again."));
				Assert.True(QuestManager.IsQuest("enteredVoid", Quest.QuestStatus.Completed));
				Assert.True(QuestManager.IsOn("Intro", "talkToFox"));
				// Among the sounds since the talk began, those starting with Dialogue are two
				// DialogueProgress sounds followed by a single DialogueEnd.
				Assert.Equal(new[] { "DialogueProgress", "DialogueProgress", "DialogueEnd" }, MasterAudioHost.PlayedSounds.Skip(soundsBefore).Where(sound => sound.StartsWith("Dialogue")));
				Assert.True(shotReached);
				Vector3 toFox = fox.transform.position - player.transform.position;
				// The player was turned to face the fox on the horizontal plane, to within a
				// degree.
				Assert.True(Vector3.Angle(player.transform.forward, new Vector3(toFox.x, 0f, toFox.z)) < 1f, "faces " + player.transform.forward);
				Assert.Equal(1, finished);

				// The camera flies back for a second while the player stays locked.
				Engine.Run(0.5f);
				// At 0.5 seconds the player is still locked. By 1.2 seconds input, abilities, the
				// automatic camera and the fox's StopSpeaking have all returned.
				Assert.False(player.AllowInput);
				Engine.Run(0.7f);
				Assert.True(player.AllowInput);
				Assert.False(player.JumpAbility.Locked);
				Assert.False(player.LanternAbility.Locked);
				Assert.Equal(CameraController.Mode.Automatic, camera.CurrentMode);
				Assert.False(foxAnimator.GetBool("Speak"));
				Assert.True(foxAnimator.GetBool("StopSpeaking"));
				Assert.False(player.HasInteraction());
				Assert.Empty(EngineHost.Exceptions);
			}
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
				// The NPC stands at z 13, the player at z 11, and the spirit's walker goes from z
				// 10 to z 20 at speed 5.
				CinematicNPC npc = Npc<CinematicNPC>(new Vector3(0, 0, 13), dialogue, out animator);
				player = NpcRig.Player(new Vector3(0, 0, 11));
				SpiritKarah spirit = NpcRig.TriggerBox<SpiritKarah>("Karah", Vector3.zero, new Vector3(4, 4, 4));
				walker = spirit.gameObject.AddComponent<BezierControlPointWalker>();
				Engine.Set(walker, "controlPoints", new[] { new Vector3(0, 0, 10), new Vector3(0, 0, 20) });
				Engine.Set(walker, "speed", 5f);
				Engine.Set(spirit, "walker", walker);
				// Engine.Set's return value is used directly as the array element.
				Engine.Set(spirit, "nodeNpcs", new[] { Engine.Set(new SpiritKarah.NodeConnectedNPC(), "npc", npc) });
			});
			// At its NPC's node it waits, though the player stands beside it, until the NPC has spoken.
			Engine.Run(4f);
			// Four seconds at speed 5 would carry the spirit from the origin past z 20. Standing
			// exactly at z 10 therefore shows it is waiting.
			Assert.Equal(new Vector3(0, 0, 10), walker.transform.position);
			// Interacting and continuing the one-line dialogue ends the talk, after which the
			// walker reaches z 20.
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
			// The line tags are cs:wide, then mood:calm with no shot, then cs:close. The part
			// after cs: matches the metadata keys given to Shot.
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
			// Interacting locks input, hides the player's model because hidePlayerOnInteract is
			// set, and starts the wide shot for the first line.
			NpcRig.Interact(player);
			Assert.False(player.AllowInput);
			Assert.False(player.HumanFormSet.ModelReference.GetComponent<Renderer>().enabled);
			Assert.True(wide.IsPlaying);
			Assert.False(close.IsPlaying);

			// A line without a shot keeps the current one.
			Dialoguer.ContinueDialogue();
			Engine.Run(0.1f);
			Assert.True(wide.IsPlaying);

			// The third line's tag swaps to the close shot at once, without running a frame.
			Dialoguer.ContinueDialogue();
			Assert.False(wide.IsPlaying);
			Assert.True(close.IsPlaying);

			// Ending the dialogue stops the close shot. One step later the player's input, model
			// and interaction are back.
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
			// Events are registered after the build so the tree exists, and the list records the
			// order in which they arrive.
			tree.RegisterEvent("StartTalk", () => received.Add("StartTalk"));
			tree.RegisterEvent("EndTalk", () => received.Add("EndTalk"));
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(0, 0, 6));
			NpcRig.Interact(player);
			// StartTalk arrives as soon as the player interacts.
			Assert.Equal(new[] { "StartTalk" }, received);
			Engine.Run(0.6f);
			Assert.True(Vector3.Angle(npc.transform.forward, Vector3.back) < 1f);

			Dialoguer.ContinueDialogue();
			// Continuing the one-line dialogue ends it, and EndTalk follows StartTalk.
			Assert.Equal(new[] { "StartTalk", "EndTalk" }, received);
			EngineHost.Step();
			Assert.True(player.AllowInput);
		}
	}
}
