/*
 * An animated door that tracks whether it is open. Open fires the open trigger and opens an
 * optional occlusion portal, Close fires the close trigger, and the isOpen flag keeps either
 * trigger from firing twice in a row.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    [SerializeField]
    private AnimatorTrigger openTrigger;

    [SerializeField]
    private AnimatorTrigger closeTrigger;

    [SerializeField]
    private OcclusionPortal occlusionPortal;

    private bool isOpen = false;
    public bool IsOpen { get { return isOpen; } protected set { isOpen = value; } }

    protected AnimatorTrigger OpenTrigger { get { return openTrigger; } }
    protected AnimatorTrigger CloseTrigger { get { return closeTrigger; } }

    [EditorButton]
    public virtual void Open()
    {
        if (!this.IsOpen)
        {
            if (occlusionPortal != null)
            {
                // The portal is opened before the animation starts, so geometry behind the door
                // becomes visible as it opens.
                occlusionPortal.open = true;
            }

            this.OpenTrigger.SetTrigger();

            // Set only after the trigger fires. Subclasses that override Open set it through the
            // protected IsOpen setter.
            isOpen = true;
        }
    }

    [EditorButton]
    public virtual void Close()
    {
        if (this.IsOpen)
        {
            this.CloseTrigger.SetTrigger();

            isOpen = false;
        }
    }
}
