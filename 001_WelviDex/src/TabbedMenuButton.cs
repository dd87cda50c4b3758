using System;
using UnityEngine.EventSystems;

/// <summary>
/// A tab of a tabbed menu: a standard button that tells its listeners when it is selected.
/// </summary>
public class TabbedMenuButton : StandardButton
{
    public event Action<TabbedMenuButton> OnSelected;

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        if (OnSelected != null)
        {
            OnSelected(this);
        }
    }
}
