// Stand-in for Dialoguer: one dialogue in the dialogue data.
using System;
using System.Collections.Generic;
using DialoguerCore;

namespace DialoguerEditor
{
	/// <summary>
	/// One dialogue: its phases (a phase's index is its id, which outs name), the phase it starts
	/// with and the starting values of its local variables.
	/// </summary>
	[Serializable]
	public class DialogueEditorDialogueObject
	{
		public string name = "";

		/// <summary>The id of the first phase.</summary>
		public int startPage;

		public List<DialogueEditorPhaseObject> phases = new List<DialogueEditorPhaseObject>();

		public DialogueEditorVariablesObject locals = new DialogueEditorVariablesObject();

		/// <summary>New phases for one run of this dialogue.</summary>
		internal List<AbstractDialoguePhase> BuildPhases()
		{
			List<AbstractDialoguePhase> built = new List<AbstractDialoguePhase>();
			if (phases != null)
			{
				for (int i = 0; i < phases.Count; i++)
				{
					built.Add(phases[i].BuildPhase());
				}
			}

			return built;
		}
	}
}
