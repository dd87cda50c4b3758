/*
 * Serializable mapping from an input value to an output: the curve is evaluated and the result
 * scaled by the multiplier, as used for controller input in CameraController.
 */
using System;
using WelviDex.SettingStorage;
using UnityEngine;

[Serializable]
public class CameraInputMapping
{
    [SerializeField] private float multiplier = 1.0f;
    [SerializeField] private AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

    public float Multiplier
    {
        get { return multiplier; }
    }

    public AnimationCurve Curve
    {
        get { return curve; }
    }

    /// <summary>
    /// With the default linear curve and multiplier 2, Evaluate(0.5) returns 1.
    /// </summary>
    public float Evaluate(float t)
    {
        return Curve.Evaluate(t) * Multiplier;
    }
}
