/*
 * Binds the first Slider among its children to a float setting. Start and OnShow load the stored
 * value. OnShow then subscribes OnValueChanged, which marks the menu dirty and writes each change
 * back, and OnHide unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderSetter : BaseSettingSetter
{
    private Slider slider;
    public Slider Slider
    {
        get
        {
            if (slider == null)
            {
                var components = GetComponentsInChildren<Slider>(true);
                if (components.Length > 0)
                {
                    slider = components[0];
                }
            }

            return slider;
        }
    }

    protected override void Start()
    {
        base.Start();
        // No listener is attached yet, so this initial load does not write back or mark the menu
        // dirty.
        UpdateValue();
    }

    public override void OnShow()
    {
        // Loaded before subscribing, so setting the slider here does not count as a user change.
        UpdateValue();
        Slider.onValueChanged.AddListener(OnValueChanged);
    }

    public override void OnHide()
    {
        Slider.onValueChanged.RemoveListener(OnValueChanged);
    }

    public override void UpdateValue()
    {
        var result = GameSettingService.GetSettingAsFloat(GameSettingsMap.Get(section), GameSettingsMap.Get(key));

        // On failure the slider falls to its minimum. The Slider getter on the left runs first, so
        // the cached slider field read on the right is already set.
        Slider.value = result.Success ? result.Value : slider.minValue;
    }

    public virtual void OnValueChanged(float value)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }

        GameSettingService.SetSetting(value, GameSettingsMap.Get(section), GameSettingsMap.Get(key));
    }
}
