/*
 * Applies the stored audio, screen and language settings to the running game. SetGameDefaults runs
 * three steps in order. It reads each volume from the IGameSettingStorage found through
 * ServiceLocator and sets it on the mixer, then applies resolution, fullscreen and vsync, then
 * loads the stored language. The mixer, parameter names and setting assets are serialized fields,
 * so they must be assigned before SetGameDefaults is called.
 */
using WelviDex.SettingStorage;
using UnityEngine;
using UnityEngine.Audio;

public class SetGameSettingsDefaults : MonoBehaviour
{


    #region Video

    [Header("Video")]
    [SerializeField]
    GameSettingStringValue resolutionSetting;
    [SerializeField]
    GameSettingBoolValue fullscreenSetting;
    [SerializeField]
    GameSettingBoolValue vSyncSetting;
    #endregion

    #region Audio

    [Header("Audio")]
    [SerializeField]
    AudioMixer mainMixer;
    /// <summary>
    /// Name of the mixer parameter that receives the master volume; the music and sfx fields below
    /// work the same way.
    /// </summary>
    [SerializeField]
    string masterVolumeParamater;
    [SerializeField]
    string musicVolumeParamater;
    [SerializeField]
    string sfxVolumeParamater;
    #endregion

    #region Language

    [Header("Language")]
    [SerializeField]
    GameSettingStringValue languageSetting;
    #endregion

    #region Default
    public void SetGameDefaults()
    {
        WelviDex.Logger.Logger.Log("Updating audio settings.");
        mainMixer.SetFloat(masterVolumeParamater, GetVolume(GameSettingKey.Master));
        mainMixer.SetFloat(musicVolumeParamater, GetVolume(GameSettingKey.Music));
        mainMixer.SetFloat(sfxVolumeParamater, GetVolume(GameSettingKey.Effects));

        WelviDex.Logger.Logger.Log("Updating video settings.");
        ApplyScreenVariables();

        WelviDex.Logger.Logger.Log("Updating localization settings.");
        SetDefaultLanguage();

        WelviDex.Logger.Logger.Log("Game defaults set.");
    }

    void SetDefaultLanguage()
    {
        languageSetting.CacheValue();
        LocalizationUtility.LoadInitialLanguage(languageSetting.Value);
    }

    /// <summary>
    /// Set up the resolutions correctly for the device.
    /// </summary>
    void ApplyScreenVariables()
    {
        var isSteamOS = PlatformUtility.IsSteamOS();

        // On SteamOS the vsync setting is neither read nor applied, so QualitySettings.vSyncCount
        // keeps its current value.
        if(!isSteamOS)
        {
            vSyncSetting.CacheValue();
            QualitySettings.vSyncCount = vSyncSetting.Value ? 1 : 0;
        }

        resolutionSetting.CacheValue();
        fullscreenSetting.CacheValue();

        var resolution = ResolutionHelper.Parse(resolutionSetting.Value);
        var fullscreen = fullscreenSetting.Value;

        var currentResolution = ScreenUtility.CurrentResolution;

        var needResChange = false;

        // On SteamOS the stored fullscreen flag is ignored and the game stays windowed, so only a
        // size difference triggers a change; elsewhere a fullscreen mismatch also does.
        if(isSteamOS)
        {
            fullscreen = false;
            needResChange = currentResolution.width != resolution.width || currentResolution.height != resolution.height;
        }
        else
        {
            needResChange = fullscreen != Screen.fullScreen || currentResolution.width != resolution.width || currentResolution.height != resolution.height;
        }

        // Example: a current 1280x800 and a stored 1920x1080 differ in width, so SetResolution
        // runs; if size and mode already match, the call is skipped.
        if(!needResChange)
            return;

        Screen.SetResolution(resolution.width, resolution.height, fullscreen);
    }

    /// <summary>
    /// Converts the stored audio setting to decibels for the mixer, or 0 when the setting can't be read.
    /// </summary>
    float GetVolume(GameSettingKey key)
    {
        // The storage is resolved on every call. With DefaultGameSettingStorage every read fails,
        // so each mixer volume gets 0f.
        var storage = ServiceLocator.Resolve<IGameSettingStorage>();
        var setting = storage.GetSettingAsFloat(GameSettingsMap.Get(GameSettingSection.Audio), GameSettingsMap.Get(key));

        if(setting.Success)
            return AudioUtility.LinearToDecibel(setting.Value);

        return 0f;
    }
    #endregion
}
