/// <summary>
/// The sections of the settings file (their names in the file come from GameSettingsMap).
/// </summary>
public enum GameSettingSection
{
    Gameplay,
    Graphics,
    Audio,
    Interface
}
