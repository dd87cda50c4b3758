using System.Collections.Generic;
using DialoguerEditor;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The dialogue data Dialoguer loads at boot (Resources "dialoguer_data_object"), in its plainest
	/// working form: the dialogues the generated <see cref="DialoguerDialogues"/> names, in its order,
	/// each one line and its end, but QuestTest, which tests the quest phases; no global variables.
	/// </summary>
	public static class DialogueContent
	{
		public const string Path = "dialoguer_data_object";

		/// <summary>The quest graph step QuestTest branches on and then moves its graph to.</summary>
		public const string TestedGraph = "Intro";
		public const string TestedQuest = "introCaveExit";

		/// <summary>QuestTest's lines: its question, and the answer while the graph is not at the step and once it is.</summary>
		public const string QuestTestLine = "Is the way out open?";
		public const string NotDoneLine = "Not yet.";
		public const string DoneLine = "Yes.";

		public static void Register()
		{
			EngineHost.RegisterResource(Path, Create());
		}

		/// <summary>A new copy of the data.</summary>
		public static DialogueEditorMasterObjectWrapper Create()
		{
			DialogueEditorMasterObjectWrapper wrapper = ScriptableObject.CreateInstance<DialogueEditorMasterObjectWrapper>();
			wrapper.name = Path;
			wrapper.data = new DialogueEditorMasterObject();
			foreach (DialoguerDialogues dialogue in System.Enum.GetValues(typeof(DialoguerDialogues)))
			{
				wrapper.data.dialogues.Add(dialogue == DialoguerDialogues.QuestTest ? QuestTest() : Line(dialogue.ToString()));
			}

			return wrapper;
		}

		private static DialogueEditorDialogueObject Line(string name)
		{
			DialogueEditorDialogueObject dialogue = new DialogueEditorDialogueObject { name = name };
			dialogue.phases.Add(Text(name, 1));
			dialogue.phases.Add(End());
			return dialogue;
		}

		/// <summary>
		/// A line branched on whether the tested graph is at the tested step (the first choice, the
		/// fallback, is taken while no other holds), then, on the branch where it is not, a phase
		/// moving the graph on to it.
		/// </summary>
		private static DialogueEditorDialogueObject QuestTest()
		{
			DialogueEditorDialogueObject dialogue = new DialogueEditorDialogueObject { name = DialoguerDialogues.QuestTest.ToString() };
			dialogue.phases.Add(new DialogueEditorPhaseObject
			{
				type = DialogueEditorPhaseTypes.BranchedQuestTextPhase,
				text = QuestTestLine,
				choices = new List<string> { NotDoneLine, DoneLine },
				questTypes = new List<DialogueEditorQuestTypes> { DialogueEditorQuestTypes.Condition, DialogueEditorQuestTypes.Condition },
				questStatuses = new List<Quest.QuestStatus> { Quest.QuestStatus.Undiscovered, Quest.QuestStatus.Undiscovered },
				questNames = new List<string> { string.Empty, TestedQuest },
				graphNames = new List<string> { string.Empty, TestedGraph },
				outs = new List<int> { 1, 3 }
			});
			dialogue.phases.Add(Text(NotDoneLine, 2));
			dialogue.phases.Add(new DialogueEditorPhaseObject
			{
				type = DialogueEditorPhaseTypes.SetQuestPhase,
				questType = DialogueEditorQuestTypes.OnQuest,
				graphName = TestedGraph,
				questName = TestedQuest,
				outs = new List<int> { 4 }
			});
			dialogue.phases.Add(Text(DoneLine, 4));
			dialogue.phases.Add(End());
			return dialogue;
		}

		/// <summary>A line of text, going on to phase <paramref name="next"/>.</summary>
		public static DialogueEditorPhaseObject Text(string text, int next)
		{
			return new DialogueEditorPhaseObject { type = DialogueEditorPhaseTypes.TextPhase, text = text, outs = new List<int> { next } };
		}

		/// <summary>The end of a dialogue.</summary>
		public static DialogueEditorPhaseObject End()
		{
			return new DialogueEditorPhaseObject { type = DialogueEditorPhaseTypes.EndPhase };
		}
	}
}
