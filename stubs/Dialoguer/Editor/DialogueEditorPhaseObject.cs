// Stand-in for Dialoguer: one phase in the dialogue data.
using System;
using System.Collections.Generic;
using DialoguerCore;
using UnityEngine;

namespace DialoguerEditor
{
	/// <summary>
	/// One phase of a dialogue: its kind and the fields that kind reads. Outs are phase ids, -1 for
	/// none; a phase with choices has one out per choice. The quest lists of a branched quest text
	/// phase hold one entry per choice.
	/// </summary>
	[Serializable]
	public class DialogueEditorPhaseObject
	{
		public DialogueEditorPhaseTypes type;

		public List<int> outs = new List<int>();

		// Text phases (the message of a send-message phase is its text, with its metadata).
		public string text = "";
		public string theme = "";
		public bool newWindow;
		public string name = "";
		public string portrait = "";
		public string metadata = "";
		public string audio = "";
		public float audioDelay;
		public Rect rect;
		public bool isLocalized;
		public List<string> choices = new List<string>();

		// Quest text phases: per choice.
		public List<DialogueEditorQuestTypes> questTypes = new List<DialogueEditorQuestTypes>();
		public List<Quest.QuestStatus> questStatuses = new List<Quest.QuestStatus>();
		public List<string> questNames = new List<string>();
		public List<string> graphNames = new List<string>();

		// Set quest phase.
		public DialogueEditorQuestTypes questType;
		public Quest.QuestStatus questStatus;
		public string questName = "";
		public string graphName = "";

		// Start dialogue phase: the id of the dialogue to go on with.
		public int dialogue;

		// Wait phase.
		public DialogueEditorWaitTypes waitType;
		public float waitDuration;

		// Set variable and conditional phases.
		public VariableEditorScopes variableScope;
		public VariableEditorTypes variableType;
		public int variableId;
		public VariableEditorSetEquation setEquation;
		public VariableEditorGetEquation getEquation;
		public string variableValue = "";

		/// <summary>A new runtime phase from this data.</summary>
		internal AbstractDialoguePhase BuildPhase()
		{
			switch (type)
			{
				case DialogueEditorPhaseTypes.TextPhase:
					return new TextPhase(text, theme, newWindow, name, portrait, metadata, audio, audioDelay, rect, outs, isLocalized);
				case DialogueEditorPhaseTypes.BranchedTextPhase:
					return new BranchedTextPhase(text, choices, theme, newWindow, name, portrait, metadata, audio, audioDelay, rect, outs, isLocalized);
				case DialogueEditorPhaseTypes.QuestTextPhase:
					return new QuestPhase(text, theme, newWindow, name, portrait, metadata, audio, audioDelay, rect, outs,
						questTypes, questStatuses, questNames, graphNames);
				case DialogueEditorPhaseTypes.BranchedQuestTextPhase:
					return new BranchedQuestTextPhase(text, choices, theme, newWindow, name, portrait, metadata, audio, audioDelay, rect, outs,
						questTypes, questStatuses, questNames, graphNames);
				case DialogueEditorPhaseTypes.SetQuestPhase:
					return new SetQuestPhase(questName, graphName, questType, questStatus, outs);
				case DialogueEditorPhaseTypes.StartDialoguePhase:
					return new StartDialoguePhase((DialoguerDialogues)dialogue);
				case DialogueEditorPhaseTypes.WaitPhase:
					return new WaitPhase(waitType, waitDuration, outs);
				case DialogueEditorPhaseTypes.SetVariablePhase:
					return new SetVariablePhase(variableScope, variableType, variableId, setEquation, variableValue, outs);
				case DialogueEditorPhaseTypes.ConditionalPhase:
					return new ConditionalPhase(variableScope, variableType, variableId, getEquation, variableValue, outs);
				case DialogueEditorPhaseTypes.SendMessagePhase:
					return new SendMessagePhase(text, metadata, outs);
				case DialogueEditorPhaseTypes.EndPhase:
					return new EndPhase();
				default:
					return new EmptyPhase(outs);
			}
		}
	}
}
