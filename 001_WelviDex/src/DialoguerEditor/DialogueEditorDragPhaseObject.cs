using UnityEngine;

namespace DialoguerEditor
{
    /// <summary>
    /// Stores data about a draggable phase object that the mouse has requested and picked up.
    /// </summary>
    public class DialogueEditorDragPhaseObject
    {
        /// <summary>
        /// The ID of the picked up phase.
        /// </summary>
        public int phaseId;
        /// <summary>
        /// Any mouse offset, this is used to make sure draggables are picked up from the same position they are grabbed from.
        /// </summary>
        public Vector2 mouseOffset;

        /// <summary>
        /// Draggables are always created through this constructor.
        /// </summary>
        /// <param name="phaseId">The phase ID.</param>
        /// <param name="mouseOffset">The mouse offset within window space.</param>
        public DialogueEditorDragPhaseObject(int phaseId, Vector2 mouseOffset)
        {
            this.phaseId = phaseId;
            // The offset lets the dragged object stay at the same point under the cursor instead
            // of snapping to it.
            this.mouseOffset = mouseOffset;
        }
    }
}
