using System.Collections.Generic;
using DialoguerEditor;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The dialogue data Dialoguer loads at boot (Resources "dialoguer_data_object"), in its plainest
	/// working form: the dialogues the generated <see cref="DialoguerDialogues"/> names, in its order,
	/// each one line and its end; no global variables.
	/// </summary>
	public static class DialogueContent
	{
		public const string Path = "dialoguer_data_object";

		public static void Register()
		{
			DialogueEditorMasterObjectWrapper wrapper = ScriptableObject.CreateInstance<DialogueEditorMasterObjectWrapper>();
			wrapper.name = Path;
			wrapper.data = new DialogueEditorMasterObject();
			foreach (DialoguerDialogues dialogue in System.Enum.GetValues(typeof(DialoguerDialogues)))
			{
				wrapper.data.dialogues.Add(Line(dialogue.ToString()));
			}

			EngineHost.RegisterResource(Path, wrapper);
		}

		private static DialogueEditorDialogueObject Line(string name)
		{
			DialogueEditorDialogueObject dialogue = new DialogueEditorDialogueObject { name = name };
			dialogue.phases.Add(new DialogueEditorPhaseObject { type = DialogueEditorPhaseTypes.TextPhase, text = name, outs = new List<int> { 1 } });
			dialogue.phases.Add(new DialogueEditorPhaseObject { type = DialogueEditorPhaseTypes.EndPhase });
			return dialogue;
		}
	}
}
