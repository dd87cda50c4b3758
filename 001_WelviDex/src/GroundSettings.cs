/*
 * Plain serializable values for the grounded camera, read through getters. The two multipliers are
 * game-setting wrappers that CameraController.CacheSettings refreshes at start and after each
 * save.
 */
using System;
using WelviDex.SettingStorage;
using UnityEngine;

[Serializable]
public class GroundSettings
{
    /// <summary>
    /// fov has no initializer, so FOV returns 0 unless it is set in the inspector.
    /// </summary>
    [SerializeField] private float fov;
    [SerializeField] private GameSettingFloatValue horizontalMultiplier;
    [SerializeField] private GameSettingFloatValue verticalMultiplier;
    /// <summary>
    /// The offset defaults are 1 unless overridden in the inspector.
    /// </summary>
    [SerializeField] private float offsetLength = 1.0f;
    [SerializeField] private float offsetReturnTime = 1.0f;
    [SerializeField] private float anchorDampening = 1.0f;

    public float OffsetLength
    {
        get { return offsetLength; }
    }

    public float OffsetReturnTime
    {
        get { return offsetReturnTime; }
    }

    public float AnchorDampening
    {
        get { return anchorDampening; }
    }

    public GameSettingFloatValue HorizontalMultiplier
    {
        get { return horizontalMultiplier; }
    }

    public GameSettingFloatValue VerticalMultiplier
    {
        get { return verticalMultiplier; }
    }

    public float FOV
    {
        get { return fov; }
    }
}
