/*
 * Wraps a Dropdown found among its children and marks the parent menu dirty when the chosen option
 * changes. Listeners are added in Start and OnShow and removed in OnHide. No value is read from or
 * written to storage here; UpdateValue keeps the empty base version.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DropdownSetter : BaseSettingSetter
{
    [SerializeField]
    private TextMeshProUGUI label;
    
    private Dropdown dropDown;
    
    public Dropdown DropDown
    {
        get
        {
            if (dropDown == null)
            {
                // Includes inactive children and takes the first Dropdown found; if there is none
                // the property returns null and searches again on the next access.
                var components = GetComponentsInChildren<Dropdown>(true);
                if (components.Length > 0)
                {
                    dropDown = components[0];
                }
            }

            return dropDown;
        }
    }

    public TextMeshProUGUI Label
    {
        get { return label; }
    }

    protected override void Start()
    {
        base.Start();
        DropDown.onValueChanged.AddListener(OnValueChanged);
    }

    public override void OnShow()
    {
        UpdateValue();
        DropDown.onValueChanged.AddListener(OnValueChanged);
    }

    public override void OnHide()
    {
        DropDown.onValueChanged.RemoveListener(OnValueChanged);
    }

    /// <summary>
    /// Virtual so derived setters can store the chosen index; this version only flags unsaved
    /// changes.
    /// </summary>
    protected virtual void OnValueChanged(int value)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }
    }
}
