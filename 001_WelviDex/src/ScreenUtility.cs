using UnityEngine;

/// <summary>
/// Screen helpers.
/// </summary>
public static class ScreenUtility
{
    /// <summary>
    /// The size the game renders at now (the window's size when windowed), at the display's
    /// refresh rate.
    /// </summary>
    public static Resolution CurrentResolution
    {
        get
        {
            return new Resolution
            {
                width = Screen.width,
                height = Screen.height,
                refreshRate = Screen.currentResolution.refreshRate
            };
        }
    }
}
