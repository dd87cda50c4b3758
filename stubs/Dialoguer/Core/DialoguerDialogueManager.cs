// Stand-in for Dialoguer: runs a dialogue through its phases.
using System.Collections.Generic;
using DialoguerEditor;
using UnityEngine;

namespace DialoguerCore
{
	/// <summary>
	/// Runs one dialogue at a time: builds its phases from the data, starts the first, and goes on with
	/// the phase each completed phase names. A text phase raises onTextPhase and waits for
	/// ContinueDialogue; an end phase, or an out of -1, ends the dialogue (onWindowClose, onEnded, then
	/// the callback given at the start); a start-dialogue phase goes on with the dialogue it names.
	/// </summary>
	internal static class DialoguerDialogueManager
	{
		private static List<AbstractDialoguePhase> phases;

		private static AbstractDialoguePhase currentPhase;

		private static DialoguerCallback callback;

		/// <summary>Counts the dialogues loaded, so a step notices that its dialogue was left meanwhile.</summary>
		private static int run;

		/// <summary>The local variables of the running dialogue (null when none runs).</summary>
		internal static DialoguerVariables localVariables { get; private set; }

		internal static void StartDialogue(int dialogueId, DialoguerCallback onEnd)
		{
			DialogueEditorDialogueObject dialogue = DialoguerDataManager.GetDialogue(dialogueId);
			if (dialogue == null)
			{
				Debug.LogError("Dialoguer: there is no dialogue " + dialogueId + ".");
				return;
			}

			if (phases != null)
			{
				EndDialogue();
			}

			Load(dialogue);
			callback = onEnd;
			int started = run;
			DialoguerEventManager.dispatchOnStarted();
			if (run == started)
			{
				StartPhase(dialogue.startPage);
			}
		}

		/// <summary>Hands the choice to the phase that waits for the player.</summary>
		internal static void ContinueDialogue(int choice)
		{
			if (currentPhase != null)
			{
				currentPhase.Continue(choice);
			}
		}

		/// <summary>Ends the running dialogue at once.</summary>
		internal static void EndDialogue()
		{
			if (phases == null)
			{
				return;
			}

			DialoguerCallback onEnd = callback;
			Clear();
			DialoguerEventManager.dispatchOnWindowClose();
			DialoguerEventManager.dispatchOnSuddenlyEnded();
			if (onEnd != null)
			{
				onEnd();
			}
		}

		/// <summary>Drops the running dialogue without a word (a new set-up of the system).</summary>
		internal static void Reset()
		{
			Clear();
		}

		private static void Load(DialogueEditorDialogueObject dialogue)
		{
			if (currentPhase != null)
			{
				currentPhase.Stop();
				currentPhase = null;
			}

			run++;
			phases = dialogue.BuildPhases();
			localVariables = dialogue.locals == null
				? new DialogueEditorVariablesObject().ToVariables()
				: dialogue.locals.ToVariables();
		}

		private static void StartPhase(int phaseId)
		{
			if (phaseId < 0 || phaseId >= phases.Count)
			{
				if (phaseId >= phases.Count)
				{
					Debug.LogWarning("Dialoguer: the dialogue has no phase " + phaseId + "; it ends.");
				}

				FinishDialogue();
				return;
			}

			AbstractDialoguePhase phase = phases[phaseId];
			if (phase is EndPhase)
			{
				FinishDialogue();
				return;
			}

			StartDialoguePhase jump = phase as StartDialoguePhase;
			if (jump != null)
			{
				GoToDialogue((int)jump.dialogue);
				return;
			}

			currentPhase = phase;
			phase.resetEvents();
			phase.onPhaseComplete += OnPhaseComplete;
			IDialoguerTextData data = TextDataOf(phase);
			phase.Start(localVariables);
			if (data != null && currentPhase == phase)
			{
				// A quest text phase maps its shown choices to its outs when its choices are read, and
				// its Continue needs that map: read them before the listeners get the phase.
				string[] shownChoices = data.Choices;
				DialoguerEventManager.dispatchOnTextPhase(data);
			}
		}

		private static void OnPhaseComplete(int nextPhaseId)
		{
			if (currentPhase != null)
			{
				currentPhase.resetEvents();
				currentPhase = null;
			}

			StartPhase(nextPhaseId);
		}

		/// <summary>Goes on with another dialogue within the same talk (no end, no new start event).</summary>
		private static void GoToDialogue(int dialogueId)
		{
			DialogueEditorDialogueObject dialogue = DialoguerDataManager.GetDialogue(dialogueId);
			if (dialogue == null)
			{
				Debug.LogError("Dialoguer: there is no dialogue " + dialogueId + " to go on with; the dialogue ends.");
				FinishDialogue();
				return;
			}

			Load(dialogue);
			StartPhase(dialogue.startPage);
		}

		/// <summary>The dialogue reached its end.</summary>
		private static void FinishDialogue()
		{
			DialoguerCallback onEnd = callback;
			Clear();
			DialoguerEventManager.dispatchOnWindowClose();
			DialoguerEventManager.dispatchOnEnded();
			if (onEnd != null)
			{
				onEnd();
			}
		}

		private static void Clear()
		{
			if (currentPhase != null)
			{
				currentPhase.Stop();
			}

			run++;
			currentPhase = null;
			phases = null;
			localVariables = null;
			callback = null;
		}

		private static IDialoguerTextData TextDataOf(AbstractDialoguePhase phase)
		{
			TextPhase text = phase as TextPhase;
			if (text != null)
			{
				return text.data;
			}

			QuestPhase quest = phase as QuestPhase;
			return quest == null ? null : quest.data;
		}
	}
}
