using UnityEngine.EventSystems;

/// <summary>
/// Clears the current selection when the pointer leaves the button.
/// </summary>
public class ReactiveButton : StandardButton
{
    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

        if (EventSystem.current != null)
        {
            // Clears the selection so no button stays highlighted after the pointer has left.
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
