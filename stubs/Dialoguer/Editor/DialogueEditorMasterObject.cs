// Stand-in for Dialoguer: the dialogue data as the Dialoguer editor saves it.
using System;
using System.Collections.Generic;

namespace DialoguerEditor
{
	/// <summary>
	/// All dialogue data (held by DialogueEditorMasterObjectWrapper): the dialogues, whose index is
	/// their id (the DialoguerDialogues value), and the starting values of the global variables.
	/// </summary>
	[Serializable]
	public class DialogueEditorMasterObject
	{
		public List<DialogueEditorDialogueObject> dialogues = new List<DialogueEditorDialogueObject>();

		public DialogueEditorVariablesObject globals = new DialogueEditorVariablesObject();
	}
}
