/*
 * Binds the first Toggle among its children to a bool setting. Start and OnShow load the stored
 * state. OnShow then subscribes OnValueChanged, which marks the menu dirty and writes each change,
 * and OnHide unsubscribes. Derived setters override OnValueChanged to apply the value as well.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSetter : BaseSettingSetter
{
    private Toggle toggle;
    
    public Toggle Toggle
    {
        get
        {
            if (toggle == null)
            {
                var components = GetComponentsInChildren<Toggle>(true);
                if (components.Length > 0)
                {
                    toggle = components[0];
                }
            }

            return toggle;
        }
    }

    protected override void Start()
    {
        base.Start();
        // Runs before any listener is attached, so loading the state does not write back.
        UpdateValue();
    }

    public override void OnShow()
    {
        UpdateValue();
        Toggle.onValueChanged.AddListener(OnValueChanged);
    }

    public override void OnHide()
    {
        Toggle.onValueChanged.RemoveListener(OnValueChanged);
    }

    public override void UpdateValue()
    {
        var result = GameSettingService.GetSettingAsBool(GameSettingsMap.Get(section), GameSettingsMap.Get(key));

        // A failed read shows the toggle as off.
        Toggle.isOn = result.Success ? result.Value : false;
    }

    public virtual void OnValueChanged(bool value)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }

        GameSettingService.SetSetting(value, GameSettingsMap.Get(section), GameSettingsMap.Get(key));
    }
}
