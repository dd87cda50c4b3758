/*
 * Translates the setting enums into the section and key names used to look settings up in storage.
 * A static constructor fills two private dictionaries once, before the first Get call, and each
 * Get overload is a plain indexer lookup into one of them. The INI-backed storage and the defaults
 * loader both pass these strings on as section and key names.
 */
using System.Collections.Generic;

public static class GameSettingsMap
{
    static GameSettingsMap()
    {
        var sections = new Dictionary<GameSettingSection, string>()
        {
            {GameSettingSection.Gameplay, "Gameplay"},
            {GameSettingSection.Graphics, "Graphics"},
            {GameSettingSection.Audio, "Audio"},
            {GameSettingSection.Interface, "Interface"},
        };

        Sections = sections;

        var keys = new Dictionary<GameSettingKey, string>()
        {
            {GameSettingKey.Resolution, "resolution"},
            {GameSettingKey.Fullscreen, "fullscreen"},
            {GameSettingKey.VSync, "vsync"},
            {GameSettingKey.ScreenSpaceAmbientOcclusion, "ssao"},
            {GameSettingKey.DepthOfField, "dof"},
            {GameSettingKey.AntiAliasing, "antialiasing"},
            {GameSettingKey.ShadowQuality, "shadowQuality"},
            {GameSettingKey.Master, "master"},
            {GameSettingKey.Music, "music"},
            {GameSettingKey.Effects, "sfx"},
            {GameSettingKey.Language, "language"},
            {GameSettingKey.InvertX, "invertX"},
            {GameSettingKey.InvertY, "invertY"},
            {GameSettingKey.BirdInvertY, "bInvertY"},
            {GameSettingKey.Keybinds, "keyBinds"},
            {GameSettingKey.Compass, "compass"},
            {GameSettingKey.AirHoriSense, "horizontalAirSensitivity"},
            {GameSettingKey.AirVertSense, "verticalAirSensitivity"},
            {GameSettingKey.GroundHoriSense, "horizontalGroundSensitivity"},
            {GameSettingKey.GroundVertSense, "verticalGroundSensitivity"},
            {GameSettingKey.ZTilt, "zTilt"},
            {GameSettingKey.ShadowDistance, "shadowDistance"}
        };

        Keys = keys;
    }

    /// <summary>
    /// Filled only by the static constructor and never changed afterwards.
    /// </summary>
    static Dictionary<GameSettingSection, string> Sections;
    static Dictionary<GameSettingKey, string> Keys;

    /// <summary>
    /// Throws KeyNotFoundException for any GameSettingKey value without an entry above, so a new
    /// enum member needs a line in the constructor. Example: Get(GameSettingKey.Effects) returns
    /// "sfx".
    /// </summary>
    public static string Get(GameSettingKey enumeration)
    {
        return Keys[enumeration];
    }

    /// <summary>
    /// This is the same lookup for sections, so Get(GameSettingSection.Audio) returns "Audio".
    /// </summary>
    public static string Get(GameSettingSection enumeration)
    {
        return Sections[enumeration];
    }
}
