/*
 * Stores the toggle state and sets QualitySettings.vSyncCount to 1 when on and 0 when off. The
 * storage result is not checked before vSync is applied.
 */
using UnityEngine;

public class VSyncSetter : ToggleSetter
{
    public override void OnValueChanged(bool value)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }

        GameSettingService.SetSetting(value, GameSettingsMap.Get(section), GameSettingsMap.Get(key));

        var vSync = value ? 1 : 0;

        QualitySettings.vSyncCount = vSync;
    }
}
