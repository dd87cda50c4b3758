/*
 * Holds the current Sunlight, set by Sunlight.Awake and read by CloudFX after each level load.
 */
using UnityEngine;

public static class GameEnvironment {
    #region Properties
    public static Sunlight CurrentSunlight { get; set; }
    #endregion
}
