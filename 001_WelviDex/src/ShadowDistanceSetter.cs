/*
 * Stores the slider value and marks the menu dirty, then applies it to
 * QualitySettings.shadowDistance only when storage reports success.
 */
using UnityEngine;

public class ShadowDistanceSetter : SliderSetter
{
    public override void OnValueChanged(float value)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }

        // The base is not called, so the value is stored only once.
        var result = GameSettingService.SetSetting(value, GameSettingsMap.Get(section), GameSettingsMap.Get(key));

        if (result.Success)
        {
            QualitySettings.shadowDistance = value;
        }
    }
}
