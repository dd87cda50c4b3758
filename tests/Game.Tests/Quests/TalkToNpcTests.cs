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
		public void InANewGameTheFoxOfTheCaveShowsItsPromptThenItsTalkByQuestStateLineByLineSetsItsQuestsAndGivesControlBack()
		{
			Animator foxAnimator = null;
			System.Action level = () =>
			{
				GameObject npc = PlayerRig.TriggerBox("Fox", MenusRig.AheadOfSpawn(4f), new Vector3(3f, 2f, 3f));
				foxAnimator = npc.AddComponent<Animator>();
				SpeakingNPC fox = npc.AddComponent<SpeakingNPC>();
				Engine.Set(fox, "interaction", new Interactions.Interaction("Talk"));
				Engine.Set(fox, "speakingAnimation", MenuParts.Trigger(foxAnimator, "Speak"));
				Engine.Set(fox, "stopSpeakingAnimation", MenuParts.Trigger(foxAnimator, "StopSpeaking"));
				fox.Options.Add(new DialogueOption { Dialogue = (DialoguerDialogues)0, Prerequisite = DialogueOption.PrerequisiteType.OnQuest, GraphName = "Intro", QuestName = "introCaveExit" });
			};
			DialogueEditorDialogueObject talk = QuestsRig.Dialogue("Fox",
				QuestsRig.Text("Hello, traveller.", 1),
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
				QuestsRig.Text("Nice to meet you.", 4),
				QuestsRig.Text("Good to see you again.", 4),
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
				QuestsRig.End());
			using (MenusRig.StartSession(level, () => QuestsRig.Dialogues(talk)))
			{
				QuestManager.SetQuest("vMeetKarah", Quest.QuestStatus.Completed);
				QuestManager.Continue("Intro", "introCaveExit");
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

				// Letter by letter, line after line, the branch its quest says.
				Assert.Contains("Hello", shown);
				Assert.DoesNotContain("Nice to meet you.", shown);
				Assert.True(shown.IndexOf("Hello, traveller.") < shown.IndexOf("Have we met?"));
				Assert.True(shown.IndexOf("Have we met?") < shown.IndexOf("Good to see you again."));
				Assert.True(QuestManager.IsQuest("enteredVoid", Quest.QuestStatus.Completed));
				Assert.True(QuestManager.IsOn("Intro", "talkToFox"));
				Assert.Equal(new[] { "DialogueProgress", "DialogueProgress", "DialogueEnd" }, MasterAudioHost.PlayedSounds.Skip(soundsBefore).Where(sound => sound.StartsWith("Dialogue")));

				Engine.Run(0.2f);
				Assert.True(player.AllowInput);
				Assert.False(foxAnimator.GetBool("Speak"));
				Assert.True(foxAnimator.GetBool("StopSpeaking"));
				Assert.False(player.HasInteraction());
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
