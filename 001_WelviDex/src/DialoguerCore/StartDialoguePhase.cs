using DialoguerCore.Events;

namespace DialoguerCore
{
    /// <summary>
    /// Handles behavior for starting a new Dialogue Set
    /// </summary>
    public class StartDialoguePhase : AbstractDialoguePhase
    {
        /// <summary>
        /// The dialogue we are changing to
        /// </summary>
        public DialoguerDialogues dialogue;

        /// <summary>
        /// The base gets null for its outs, so this phase holds no links of its own. The target is
        /// carried in dialogue.
        /// </summary>
        public StartDialoguePhase(DialoguerDialogues dialogue)
            : base(null)
        {
            this.dialogue = dialogue;
        }

        #region Public methods

        public override string ToString()
        {
            return "Start Dialogue Phase\n";
        }

        #endregion
    }
}
