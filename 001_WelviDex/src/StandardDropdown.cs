/*
 * Dropdown that plays a MasterAudio sound on select and tracks whether its option list is open
 * through the blocker object. Cancel closes an open list; otherwise it forwards the cancel to
 * ancestors.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StandardDropdown : Dropdown
{
    [SerializeField]
    private string selectedAudioName;

    /// <summary>
    /// Non-null from CreateBlocker until DestroyBlocker, i.e. while the list is open.
    /// </summary>
    private GameObject blocker;

    protected override GameObject CreateBlocker(Canvas rootCanvas)
    {
        blocker = base.CreateBlocker(rootCanvas);
        return blocker;
    }
    
    protected override void DestroyBlocker(GameObject blocker)
    {
        base.DestroyBlocker(blocker);
        // The parameter shadows the field, hence this.blocker. Clearing it lets the next cancel go
        // to the ancestors.
        this.blocker = null;
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        if (!string.IsNullOrEmpty(selectedAudioName) &&
            IsInteractable())
        {
            MasterAudio.PlaySound(selectedAudioName);
        }
    }

    public override void OnCancel(BaseEventData eventData)
    {
        if (blocker != null)
        {
            Hide();
        }
        else
        {
            if (transform.parent != null)
            {
                ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.cancelHandler);
            }
            // Refreshes the dropdown's visual selection state after the cancel has been forwarded.
            UpdateSelectionState(eventData);
        }
    }
}
