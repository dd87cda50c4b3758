/// <summary>
/// The keys of the settings file (their names in the file come from GameSettingsMap).
/// </summary>
public enum GameSettingKey
{
    Resolution,
    Fullscreen,
    VSync,
    ScreenSpaceAmbientOcclusion,
    DepthOfField,
    AntiAliasing,
    ShadowQuality,
    Master,
    Music,
    Effects,
    Language,
    InvertX,
    InvertY,
    BirdInvertY,
    Keybinds,
    Compass,
    AirHoriSense,
    AirVertSense,
    GroundHoriSense,
    GroundVertSense,
    ZTilt,
    ShadowDistance
}
