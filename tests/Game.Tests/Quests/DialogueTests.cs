/*
 * Tests the dialogue system through a built dialogue box and the Dialoguer event API. The first
 * test registers English and German lines and stores German as the gameplay language; it then
 * plays a dialogue that starts a second dialogue and checks the lines appear in German, in that
 * order. The second test checks the letter-by-letter reveal: the first E press completes the line
 * and the next moves on. The third test boots to the main menu and checks that a quest-dependent
 * dialogue takes its not-done branch first and its done branch once its quest is on.
 */
using System.Collections.Generic;
using DialoguerEditor;
using Host;
using Quests;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelviDex.SettingStorage;
using Xunit;

namespace Game.Tests.Quests
{
	public class DialogueTests
	{
		[Fact]
		public void TheDebugListShowsEveryDialogueAndTheTestDialoguePlaysTheChosenOneInTheStoredLanguage()
		{
			QuestsRig.Fresh();
			SmartLocalizationHost.RegisterLanguage(new SmartCultureInfo("en", "English", "English", false),
				new Dictionary<string, string> { { "TEST_LINE", "This is a test." }, { "QUEST_TEST_LINE", "A quest test." } });
			SmartLocalizationHost.RegisterLanguage(new SmartCultureInfo("de", "German", "Deutsch", false),
				new Dictionary<string, string> { { "TEST_LINE", "Das ist ein Test." }, { "QUEST_TEST_LINE", "Ein Questtest." } });
			// The language is chosen by this stored setting, which TestDialogue reads through its
			// languageSetting.
			ServiceLocator.Resolve<IGameSettingStorage>().SetSetting("de", GameSettingsMap.Get(GameSettingSection.Gameplay), GameSettingsMap.Get(GameSettingKey.Language));
			QuestsRig.Load(QuestsRig.Quests(new string[0]),
				QuestsRig.Dialogue("Test", QuestsRig.Line("TEST_LINE", 1), DialogueContent.End()),
				QuestsRig.Dialogue("QuestTest", QuestsRig.Line("QUEST_TEST_LINE", 1),
					new DialogueEditorPhaseObject { type = DialogueEditorPhaseTypes.StartDialoguePhase, dialogue = (int)DialoguerDialogues.Test }));

			Dropdown list = null;
			TestDialogue tester = null;
			DialogueBox box = null;
			Engine.Build(() =>
			{
				box = QuestsRig.DialogueBox();
				GameObject debug = new GameObject("Dialogue Tester");
				list = debug.AddComponent<Dropdown>();
				debug.AddComponent<ListAllDialogues>();
				tester = debug.AddComponent<TestDialogue>();
				GameSettingStringValue language = new GameSettingStringValue();
				Engine.Set(language, "section", GameSettingSection.Gameplay);
				Engine.Set(language, "key", GameSettingKey.Language);
				Engine.Set(tester, "dialogueSelector", list);
				Engine.Set(tester, "languageSetting", language);
			});
			// One 0.1 s run lets the components start, so the dropdown is filled before its
			// options are read.
			Engine.Run(0.1f);
			TextMeshProUGUI line = box.GetComponentInChildren<TextMeshProUGUI>();

			Assert.Equal(new[] { "Test", "QuestTest", "Intro" }, list.options.ConvertAll(option => option.text));
			// Index 1 selects QuestTest in the list order asserted above.
			list.value = 1;
			tester.RunDialogue();
			var shown = new List<string>();
			QuestsRig.RunReading(() =>
			{
				shown.Add(line.text);
				return !box.IsShowing;
			}, 10f, "the test dialogue ended");

			Assert.Equal("de", LanguageManager.Instance.LoadedLanguage);
			Assert.True(shown.IndexOf("Ein Questtest.") >= 0);
			// The German QuestTest line must come before the German Test line, which shows the
			// start-dialogue phase chained into the second dialogue.
			Assert.True(shown.IndexOf("Das ist ein Test.") > shown.IndexOf("Ein Questtest."));
			Assert.Empty(EngineHost.Exceptions);
		}
	
		[Fact]
		public void PressingProgressShowsTheWholeLineAtOnceAndTheNextPressMovesOn()
		{
			QuestsRig.Fresh();
			QuestsRig.Load(QuestsRig.Quests(new string[0]),
				QuestsRig.Dialogue("Test", DialogueContent.Text("A rather long first line, shown a letter at a time.", 1), DialogueContent.Text("Second.", 2), DialogueContent.End()));
			DialogueBox box = null;
			Engine.Build(() => box = QuestsRig.DialogueBox());
			Engine.Run(0.1f);
			TextMeshProUGUI line = box.GetComponentInChildren<TextMeshProUGUI>();

			Dialoguer.StartDialogue(DialoguerDialogues.Test);
			Engine.Run(0.2f);
			// After 0.2 s only part of the long line has been revealed.
			Assert.StartsWith("A rat", line.text);
			Assert.NotEqual("A rather long first line, shown a letter at a time.", line.text);

			EngineHost.PressKey(KeyCode.E);
			Engine.Run(0.1f);
			// The first press only completes the current line; it does not move to the next one.
			Assert.Equal("A rather long first line, shown a letter at a time.", line.text);

			EngineHost.PressKey(KeyCode.E);
			Engine.Run(0.1f);
			Assert.StartsWith("S", line.text);
			Engine.Run(3f);
			Assert.Equal("Second.", line.text);
			// A fully shown line keeps the box open until one more press ends the dialogue.
			Assert.True(box.IsShowing);
			EngineHost.PressKey(KeyCode.E);
			Engine.Run(0.1f);
			Assert.False(box.IsShowing);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheQuestTestDialogueTakesTheBranchItsQuestSaysAndSetsItsQuest()
		{
			using (MenusRig.BootToMainMenu())
			{
				var lines = new List<string>();
				// Each text phase is recorded and continued at once, so each StartDialogue runs to
				// its end before the next statement.
				Dialoguer.events.onTextPhase += data =>
				{
					lines.Add(data.RawText);
					Dialoguer.ContinueDialogue();
				};

				Dialoguer.StartDialogue(DialoguerDialogues.QuestTest);
				// The first run takes the not-done branch, and this assertion shows that run
				// switched the quest on.
				Assert.True(QuestManager.IsOn(DialogueContent.TestedGraph, DialogueContent.TestedQuest));
				Dialoguer.StartDialogue(DialoguerDialogues.QuestTest);

				Assert.Equal(new[] { DialogueContent.QuestTestLine, DialogueContent.NotDoneLine, DialogueContent.QuestTestLine, DialogueContent.DoneLine }, lines);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
