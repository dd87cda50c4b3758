/*
 * Holds serializable knockback settings plus runtime state. Callers can write the force and the
 * knocking-back flag, while the falloff curve and maximum length are set only in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class CharacterKnockbackMotor : CharacterMotor
{
    /// <summary>
    /// This field is not serialized, so it starts false and changes only through IsKnockingBack.
    /// </summary>
    private bool isKnockingBack;
    [UnityEngine.SerializeField] private AnimationCurve     forceFalloff;

    [UnityEngine.SerializeField] private Vector3 force;

    [UnityEngine.SerializeField] private float maxKnockbackLength = 5f;

    public bool IsKnockingBack
    {
        get { return isKnockingBack; }
        set { isKnockingBack = value; }
    }

    public Vector3 Force {
        get { return force; }
        set { force = value; }
    }

    public AnimationCurve ForceFalloff
    {
        get { return forceFalloff; }
    }

    public float MaxKnockbackLength {
        get { return maxKnockbackLength; }
    }
}
