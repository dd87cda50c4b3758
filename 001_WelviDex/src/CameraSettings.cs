/*
 * Turns post-processing effects on or off from stored game settings. Start resolves the setting
 * storage and applies every mapping once. After each save OnSaved triggers the same pass again,
 * and OnDestroy unsubscribes.
 */
using WelviDex.Results;
using WelviDex.SettingStorage;
using UnityEngine;
using UnityEngine.PostProcessing;

public class CameraSettings : MonoBehaviour
{

    public enum ToggleableCameraOption
    {
        SSAO,
        AA,
        DepthOfField
    }

    [SerializeField] private SettingMappedComponent[] mappedComponents;
    [SerializeField] private PostProcessingBehaviour postProcessStack;

    private IGameSettingStorage settingStorage;


    private void Start()
    {
        settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
        settingStorage.OnSaved += OnNewSettings;
        UpdateComponents();
    }

    private void OnDestroy()
    {
        settingStorage.OnSaved -= OnNewSettings;
    }

    private void OnNewSettings(object sender, SavedEventArgs savedEventArgs)
    {
        UpdateComponents();
    }

    /// <summary>
    /// Null entries are skipped. Each section and key is translated through GameSettingsMap before
    /// the bool lookup, and a failed lookup counts as false, so that effect is disabled.
    /// </summary>
    private void UpdateComponents()
    {
        for (int i = 0; i < mappedComponents.Length; i++)
        {
            var setting = mappedComponents[i];
            if (setting == null)
                continue;

            IResult<bool> result = settingStorage.GetSettingAsBool(GameSettingsMap.Get(setting.Section), GameSettingsMap.Get(setting.Key));
            bool value = result.Success && result.Value;

            SetComponentType(setting.Component, value);
        }
    }


    /// <summary>
    /// Without a post-processing behaviour this does nothing; otherwise it sets the enabled flag of
    /// the matching effect on the behaviour's profile.
    /// </summary>
    private void SetComponentType(ToggleableCameraOption option, bool value)
    {
        if (postProcessStack == null)
            return;

        switch (option)
        {
            //SSAO
            case ToggleableCameraOption.SSAO:
                postProcessStack.profile.ambientOcclusion.enabled = value;
                break;

            //Anti-Aliasing
            case ToggleableCameraOption.AA:
                postProcessStack.profile.antialiasing.enabled = value;
                break;

            case ToggleableCameraOption.DepthOfField:
                postProcessStack.profile.depthOfField.enabled = value;
                break;
        }
    }
}
