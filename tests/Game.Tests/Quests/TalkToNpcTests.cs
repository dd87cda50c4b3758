using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DialoguerEditor;
using Host;
using Quests;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
	public class TalkToNpcTests
	{
		[Fact]
		public void WalkingUpToTheFoxAndPressingInteractPlaysItsTalkByQuestStateAndSetsItsQuests()
		{
			QuestsRig.Fresh();
			QuestsRig.Load(
				QuestsRig.Quests(new[] { "metFox", "foxFriend" }),
				QuestsRig.Dialogue("Fox",
					QuestsRig.Text("Hello, traveller.", 1),
					new DialogueEditorPhaseObject
					{
						type = DialogueEditorPhaseTypes.BranchedQuestTextPhase,
						text = "Have we met?",
						choices = new List<string> { "No", "Yes" },
						questTypes = new List<DialogueEditorQuestTypes> { DialogueEditorQuestTypes.QuestStatus, DialogueEditorQuestTypes.QuestStatus },
						questStatuses = new List<Quest.QuestStatus> { Quest.QuestStatus.Undiscovered, Quest.QuestStatus.Completed },
						questNames = new List<string> { "metFox", "metFox" },
						graphNames = new List<string> { "", "" },
						outs = new List<int> { 2, 3 }
					},
					QuestsRig.Text("Nice to meet you.", 4),
					QuestsRig.Text("Good to see you again.", 4),
					new DialogueEditorPhaseObject
					{
						type = DialogueEditorPhaseTypes.SetQuestPhase,
						questType = DialogueEditorQuestTypes.QuestStatus,
						questName = "foxFriend",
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
					QuestsRig.End()));
			QuestManager.SetQuest("metFox", Quest.QuestStatus.Completed);
			QuestManager.Continue("Intro", "introCaveExit");

			TextMeshProUGUI line = null;
			DialogueBox box = null;
			Animator foxAnimator = null;
			Player player = null;
			Engine.Build(() =>
			{
				PlayerRig.Ground(Vector3.zero, new Vector3(100f, 1f, 100f));
				QuestsRig.ZoneSounds();
				box = InGameUi.BuildDialogueBox(null);
				line = box.GetComponentInChildren<TextMeshProUGUI>();
				GameObject npc = PlayerRig.TriggerBox("Fox", new Vector3(0f, 1f, 4f), new Vector3(3f, 2f, 3f));
				foxAnimator = npc.AddComponent<Animator>();
				SpeakingNPC fox = npc.AddComponent<SpeakingNPC>();
				Engine.Set(fox, "speakingAnimation", MenuParts.Trigger(foxAnimator, "Speak"));
				Engine.Set(fox, "stopSpeakingAnimation", MenuParts.Trigger(foxAnimator, "StopSpeaking"));
				fox.Options.Add(new DialogueOption { Dialogue = (DialoguerDialogues)0, Prerequisite = DialogueOption.PrerequisiteType.OnQuest, GraphName = "Intro", QuestName = "introCaveExit" });
				player = PlayerPrefab.BuildPlayer(new Vector3(0f, 0.8f, 0f));
				PlayerPrefab.BuildCamera(player.transform);
			});
			Engine.Run(0.5f);

			EngineHost.HoldKey(KeyCode.W);
			Engine.RunUntil(() => player.HasInteraction(), 3f, "the player walked up to the fox");
			EngineHost.ReleaseKey(KeyCode.W);
			Engine.Run(0.2f);
			EngineHost.PressKey(KeyCode.E);
			Engine.RunUntil(() => box.IsShowing, 1f, "the dialogue box shown");
			Assert.False(player.AllowInput);
			Assert.True(foxAnimator.GetBool("Speak"));

			var shown = new List<string>();
			Engine.RunUntil(() =>
			{
				if (shown.Count == 0 || shown[shown.Count - 1] != line.text)
				{
					shown.Add(line.text);
				}

				return !box.IsShowing;
			}, 20f, "the talk ended");

			Assert.Contains("Hello", shown);
			Assert.Contains("Hello, traveller.", shown);
			Assert.Contains("Have we met?", shown);
			Assert.Contains("Good to see you again.", shown);
			Assert.DoesNotContain("Nice to meet you.", shown);
			Assert.True(shown.IndexOf("Hello, traveller.") < shown.IndexOf("Have we met?"));
			Assert.True(shown.IndexOf("Have we met?") < shown.IndexOf("Good to see you again."));
			Assert.True(QuestManager.IsQuest("foxFriend", Quest.QuestStatus.Completed));
			Assert.True(QuestManager.IsOn("Intro", "talkToFox"));

			Engine.Run(0.2f);
			Assert.True(player.AllowInput);
			Assert.False(foxAnimator.GetBool("Speak"));
			Assert.True(foxAnimator.GetBool("StopSpeaking"));
			Assert.False(player.HasInteraction());
			Assert.Contains("DialogueProgress", MasterAudioHost.PlayedSounds);
			Assert.Contains("DialogueEnd", MasterAudioHost.PlayedSounds);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void InANewGameAnNpcOfTheCaveShowsItsPromptThenItsLinesOneByOneAndGivesControlBack()
		{
			System.Action level = () =>
			{
				SpeakingNPC fox = PlayerRig.TriggerBox("Fox", MenusRig.AheadOfSpawn(4f), new Vector3(3f, 2f, 3f)).AddComponent<SpeakingNPC>();
				Engine.Set(fox, "interaction", new Interactions.Interaction("Talk"));
				fox.Options.Add(NpcRig.Option((DialoguerDialogues)0, "tutorialFinish"));
			};
			using (MenusRig.StartSession(level, () => QuestsRig.Dialogues(QuestsRig.Dialogue("Fox", QuestsRig.Text("Hello, traveller.", 1), QuestsRig.Text("The way out is ahead.", 2), QuestsRig.End()))))
			{
				Player player = Player.Instance;
				TextMeshProUGUI prompt = Object.FindObjectOfType<InteractionElement>().GetComponentInChildren<TextMeshProUGUI>();
				DialogueBox box = Object.FindObjectOfType<DialogueBox>();
				TextMeshProUGUI line = box.GetComponentInChildren<TextMeshProUGUI>();
				int soundsBefore = MasterAudioHost.PlayedSounds.Count;

				EngineHost.HoldKey(KeyCode.W);
				Engine.RunUntil(() => player.HasInteraction(), 3f, "the player walked up to the fox");
				EngineHost.ReleaseKey(KeyCode.W);
				Assert.Equal("Talk", prompt.text);
				Engine.Run(0.2f);
				EngineHost.PressKey(KeyCode.E);
				Engine.RunUntil(() => box.IsShowing, 1f, "the dialogue box shown");
				Assert.False(player.AllowInput);

				var shown = new List<string>();
				Engine.RunUntil(() =>
				{
					if (shown.Count == 0 || shown[shown.Count - 1] != line.text)
					{
						shown.Add(line.text);
					}

					return !box.IsShowing;
				}, 20f, "the talk ended");
				Assert.Contains("Hello", shown);
				Assert.True(shown.IndexOf("Hello, traveller.") < shown.IndexOf("The way out is ahead."));
				Assert.Equal(new[] { "DialogueProgress", "DialogueEnd" }, MasterAudioHost.PlayedSounds.Skip(soundsBefore).Where(sound => sound.StartsWith("Dialogue")));

				Engine.Run(0.2f);
				Assert.True(player.AllowInput);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
