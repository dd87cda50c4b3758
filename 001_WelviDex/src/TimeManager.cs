/*
 * Static access point for Unity's frame time values; each public property reads the corresponding
 * UnityEngine.Time value directly on every access.
 */
using UnityEngine;

/// <summary>
/// Time service that wraps Unity's Time class.
/// </summary>
public static class TimeManager
{
    #region Private members

    static float deltaTime;
    static float realTime;
    static float time;
    static int lastRealTimeUpdate;
    static int lastDtUpdateFrame;
    static int lastTimeUpdate;

    #endregion

    #region Interface

    public static float GlobalDeltaTime
    {
        get
        {
            return UnityEngine.Time.deltaTime;
        }
    }

    /// <summary>
    /// Unlike Time.time and Time.deltaTime, realtimeSinceStartup is not scaled by Time.timeScale.
    /// </summary>
    public static float GlobalRealTime
    {
        get
        {
            return Time.realtimeSinceStartup;
        }
    }

    public static float GlobalTime
    {
        get
        {
            return Time.time;
        }
    }

    #endregion
}
