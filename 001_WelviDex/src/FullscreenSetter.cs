using UnityEngine;
using UnityEngine.UI;

public class FullscreenSetter : ToggleSetter
{
    private bool showing;
    private bool skipFrame;

    public override void OnValueChanged(bool value)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }
        
        skipFrame = true;
        
#if !UNITY_EDITOR_OSX            
        Screen.fullScreen = value;
#endif
        GameSettingService.SetSetting(value, GameSettingsMap.Get(section), GameSettingsMap.Get(key));
        CursorUtility.SetConfinement(value);
    }

    public override void OnHide()
    {
        showing = false;
        base.OnHide();
    }

    public override void OnShow()
    {
        var actualFullScreen = Screen.fullScreen;
        var toggleFullScreen = Toggle.isOn;

        if(actualFullScreen != toggleFullScreen)
        {
            if (Parent != null)
            {
                Parent.IsDirty = true;
            }

            Toggle.isOn = actualFullScreen;
            GameSettingService.SetSetting(actualFullScreen, GameSettingsMap.Get(section), GameSettingsMap.Get(key));
        }
        Toggle.onValueChanged.AddListener(OnValueChanged);
        showing = true;
    }

    public void Update()
    {
        if (!showing) return;

        if (skipFrame)
        {
            skipFrame = false;
            return;
        }
        var actualFullScreen = Screen.fullScreen;
        var toggleFullScreen = Toggle.isOn;

        if(actualFullScreen != toggleFullScreen)
        {
            if (Parent != null)
            {
                Parent.IsDirty = true;
            }

            Toggle.isOn = actualFullScreen;
            GameSettingService.SetSetting(actualFullScreen, GameSettingsMap.Get(section), GameSettingsMap.Get(key));

            CursorUtility.SetConfinement(actualFullScreen);
        }
    }
}
