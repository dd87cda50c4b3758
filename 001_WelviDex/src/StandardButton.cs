/*
 * Button that plays MasterAudio sounds by name on select and on submit, and passes cancel events
 * up the hierarchy. An empty or null sound name skips that sound.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StandardButton : Button, ICancelHandler
{
    [SerializeField]
    private string selectedAudioName;
    [SerializeField]
    private string submitAudioName;

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        // The select sound also requires the button to be interactable.
        if (!string.IsNullOrEmpty(selectedAudioName) &&
            IsInteractable())
        {
            MasterAudio.PlaySound(selectedAudioName);
        }
    }

    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);
        // Unlike the select sound, this does not check IsInteractable.
        if (!string.IsNullOrEmpty(submitAudioName))
        {
            MasterAudio.PlaySound(submitAudioName);
        }
    }

    public void OnCancel(BaseEventData eventData)
    {
        if (transform.parent != null)
        {
            // Starts from the parent, so this button's own OnCancel is not run again; the first
            // ancestor with a cancel handler receives it.
            ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.cancelHandler);
        }
    }
}
