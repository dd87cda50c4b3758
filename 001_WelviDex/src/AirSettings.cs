/*
 * Plain serializable container of inspector-tuned camera values, read through getters only, as
 * exposed by CameraController.AirSettings. The two input multipliers and the Z-tilt switch are
 * game-setting wrappers rather than plain numbers, and CameraController.CacheSettings calls
 * CacheValue on all three at start and after every settings save, so the values they hold follow
 * the stored game settings.
 */
using System;
using WelviDex.SettingStorage;
using UnityEngine;

[Serializable]
public class AirSettings
{
    /// <summary>
    /// minFov and maxFov have no initializer, so they stay 0 unless set in the inspector; MinFOV
    /// and MaxFOV return them exactly as stored.
    /// </summary>
    [SerializeField] private float minFov;
    [SerializeField] private float maxFov;
    [SerializeField] private float horizontalDampening = 1.0f;
    [SerializeField] private float verticalDampening = 1.0f;
    [SerializeField] private float freeLookReturnDelay = 1.0f;
    /// <summary>
    /// These wrappers are Unity-serialized objects assigned in the inspector, unlike the plain
    /// float fields around them.
    /// </summary>
    [Header("Input Modifiers")] 
    [SerializeField] private GameSettingFloatValue horizontalMultiplier;
    [SerializeField] private GameSettingFloatValue verticalMultiplier;
    [SerializeField] private float freeLookDistance = 5.0f;
    [SerializeField] private float freeLookDistanceFadeTime = 1.0f;
    [SerializeField] private float freeLookCooldown = 1.5f;
    /// <summary>
    /// ZTilt is the stored on/off setting, while tiltStrength and tiltSpeed are fixed inspector
    /// values returned by TiltStrength and TiltSpeed.
    /// </summary>
    [Header("Z Tilt")]
    [SerializeField] private GameSettingBoolValue zTilt;
    [SerializeField] private float tiltStrength = 5.0f;
    [SerializeField] private float tiltSpeed = 1.0f;

    public float HorizontalDampening
    {
        get { return horizontalDampening; }
    }

    public float VerticalDampening
    {
        get { return verticalDampening; }
    }

    public float FreeLookReturnDelay
    {
        get { return freeLookReturnDelay; }
    }

    public GameSettingFloatValue HorizontalMultiplier
    {
        get { return horizontalMultiplier; }
    }
    public GameSettingFloatValue VerticalMultiplier
    {
        get { return verticalMultiplier; }
    }

    public float FreeLookDistance
    {
        get { return freeLookDistance; }
    }

    public float FreeLookDistanceFadeTime
    {
        get { return freeLookDistanceFadeTime; }
    }

    public float FreeLookCooldown
    {
        get { return freeLookCooldown; }
    }

    public float TiltStrength
    {
        get { return tiltStrength; }
    }

    public float TiltSpeed
    {
        get { return tiltSpeed; }
    }

    public GameSettingBoolValue ZTilt
    {
        get { return zTilt; }
    }

    public float MinFOV
    {
        get { return minFov; }
    }

    public float MaxFOV
    {
        get { return maxFov; }
    }
}
