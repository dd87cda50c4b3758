using UnityEngine;

namespace DialoguerEditor
{
    /// <summary>
    /// Stores DialogueEditorMasterObject within a ScriptableObject.
    /// </summary>
    [System.Serializable]
    public class DialogueEditorMasterObjectWrapper : ScriptableObject
    {
        /// <summary>
        /// Dialoguer Editor Master Object.
        /// </summary>
        public DialogueEditorMasterObject data;
    }
}
