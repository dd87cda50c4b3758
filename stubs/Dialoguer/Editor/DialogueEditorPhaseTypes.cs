// Stand-in for Dialoguer: the kinds of phase the dialogue data holds, and the kinds of wait.
namespace DialoguerEditor
{
	/// <summary>
	/// The kind of a phase in the dialogue data: Dialoguer's own and the game's quest phases.
	/// </summary>
	public enum DialogueEditorPhaseTypes
	{
		/// <summary>Text, then on through the first out.</summary>
		TextPhase,

		/// <summary>Text with choices, each choice with its out.</summary>
		BranchedTextPhase,

		/// <summary>Text whose data is quest-aware (the game's QuestPhase), then on through the first out.</summary>
		QuestTextPhase,

		/// <summary>Text with choices shown by quest state (the game's BranchedQuestTextPhase).</summary>
		BranchedQuestTextPhase,

		/// <summary>Sets a quest or advances a quest graph (the game's SetQuestPhase).</summary>
		SetQuestPhase,

		/// <summary>Goes on with another dialogue (the game's StartDialoguePhase).</summary>
		StartDialoguePhase,

		WaitPhase,

		SetVariablePhase,

		ConditionalPhase,

		SendMessagePhase,

		EndPhase,

		EmptyPhase
	}

	/// <summary>What a wait phase waits for.</summary>
	public enum DialogueEditorWaitTypes
	{
		/// <summary>Scaled seconds.</summary>
		Seconds,

		/// <summary>Frames.</summary>
		Frames,

		/// <summary>ContinueDialogue.</summary>
		Continue
	}
}
