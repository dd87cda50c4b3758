using System.IO;
using UnityEngine;

/// <summary>
/// Questions about the platform the game runs on.
/// </summary>
public static class PlatformUtility
{
    private const string OsRelease = "/etc/os-release";

    /// <summary>
    /// Whether the game runs on SteamOS (a Linux whose os-release names it).
    /// </summary>
    public static bool IsSteamOS()
    {
        return Application.platform == RuntimePlatform.LinuxPlayer
            && File.Exists(OsRelease)
            && File.ReadAllText(OsRelease).Contains("ID=steamos");
    }
}
