// Stand-in for Dialoguer: the loaded dialogue data and the global dialogue variables.
using System.Collections.Generic;
using DialoguerEditor;

namespace DialoguerCore
{
	/// <summary>
	/// Holds the dialogue data loaded by Dialoguer.Initialize: the dialogues by id and the global
	/// variables, which start from the data's values and keep what phases set for the rest of the run.
	/// </summary>
	internal static class DialoguerDataManager
	{
		private static List<DialogueEditorDialogueObject> dialogues = new List<DialogueEditorDialogueObject>();

		/// <summary>The global variables (null before the data is loaded).</summary>
		internal static DialoguerVariables globalVariables { get; private set; }

		internal static void Initialize(DialogueEditorMasterObject data)
		{
			dialogues = data.dialogues ?? new List<DialogueEditorDialogueObject>();
			globalVariables = data.globals == null
				? new DialogueEditorVariablesObject().ToVariables()
				: data.globals.ToVariables();
		}

		/// <summary>The dialogue with that id (its index in the data), or null.</summary>
		internal static DialogueEditorDialogueObject GetDialogue(int id)
		{
			if (id < 0 || id >= dialogues.Count)
			{
				return null;
			}

			return dialogues[id];
		}
	}
}
