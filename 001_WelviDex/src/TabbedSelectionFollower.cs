/*
 * Selection follower whose target comes from the tab buttons' OnSelected events instead of the
 * EventSystem. With FindTarget emptied, the fade show and hide never run.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabbedSelectionFollower : SelectionFollower
{
    [SerializeField]
    private TabbedMenuButton[] btns;

    private void Awake()
    {
        // Every entry in btns must be non-null.
        foreach(var btn in btns)
        {
            btn.OnSelected += BtnOnSelected;
        }
    }

    protected override void FindTarget()
    {
    }

    private void BtnOnSelected(TabbedMenuButton button)
    {
        target = button.GetComponent<RectTransform>();
    }

}
