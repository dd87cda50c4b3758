/*
 * Holds serializable dash settings. Duration, speed and the velocity curve are read-only, while
 * Available can be toggled at runtime.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorDashing : CharacterMotor
{
    /// <summary>
    /// With no initializer, dashing stays unavailable unless it is set in the inspector or through
    /// Available.
    /// </summary>
    [SerializeField] private bool available;

    [SerializeField]
    private float duration = 0.25f; // how long does dash take?

    [SerializeField]
    private AnimationCurve velocityFalloff = new AnimationCurve(); // speed = f(dashTime)

    [SerializeField]
    private float speed = 10f; // dash speed

    public float Duration
    {
        get { return duration; }
    }

    public float Speed
    {
        get { return speed; }
    }

    public AnimationCurve VelocityFalloff
    {
        get { return velocityFalloff; }
    }

    public bool Available
    {
        get { return available; }
        set { available = value; }
    }
}
