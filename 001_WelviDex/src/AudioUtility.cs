using System;
using UnityEngine;

public static class AudioUtility
{
#region Unity Critical Values
    // See: Documentation: Type "Decibels" or search "dB" within the Documentation 
    //      and open the very first link.
    public const float UNITY_MIN_MIXER_VOLUME_LINEAR = 0.0001f;
    /// <summary>
    /// Linear 1 equals 0 dB, the mixer's unity gain.
    /// </summary>
    public const float UNITY_DEFAULT_MIXER_VOLUME_LINEAR = 1.0f;
    public const float UNITY_MAX_MIXER_VOLUME_LINEAR = 10f;

    public const float UNITY_MIN_MIXER_VOLUME_DECIBEL = -80.0f;
    public const float UNITY_DEFAULT_MIXER_VOLUME_DECIBEL = 0.0f;
    public const float UNITY_MAX_MIXER_VOLUME_DECIBEL = 20.0f;
#endregion

    public static float LinearToDecibel(float linear)
    {
        float dB;

        if (linear != 0)
        {
            // 20 × log10(linear) gives the standard amplitude decibels; for example 0.1 gives -20
            // dB and 10 gives +20 dB.
            dB = UNITY_MAX_MIXER_VOLUME_DECIBEL * Mathf.Log10(linear);    // See: Formula having to do with converting
        }
        else
        {
            // Log10 of zero is negative infinity, so silence uses a fixed floor below the mixer's
            // -80 dB minimum.
            dB = -144.0f;
        }

        return dB;
    }

    public static float DecibelToLinear(float dB)
    {
        // Inverse of LinearToDecibel, 10^(dB/20); for example -20 dB gives 0.1 and 0 dB gives 1.
        float linear = Mathf.Pow(UNITY_MAX_MIXER_VOLUME_LINEAR, dB / UNITY_MAX_MIXER_VOLUME_DECIBEL);
        return linear;
    }
}
