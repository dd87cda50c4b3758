using DialoguerEditor;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The dialogue data Dialoguer loads at boot (Resources "dialoguer_data_object"): no dialogues
	/// and no global variables.
	/// </summary>
	public static class DialogueContent
	{
		public const string Path = "dialoguer_data_object";

		public static void Register()
		{
			DialogueEditorMasterObjectWrapper wrapper = ScriptableObject.CreateInstance<DialogueEditorMasterObjectWrapper>();
			wrapper.name = Path;
			wrapper.data = new DialogueEditorMasterObject();
			EngineHost.RegisterResource(Path, wrapper);
		}
	}
}
