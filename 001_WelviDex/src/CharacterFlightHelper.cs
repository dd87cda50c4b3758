/*
 * Holds serializable settings for a flight helper and exposes its layer mask, ray spread,
 * sensitivity and speed threshold read-only. The class runs no logic itself.
 */
using UnityEngine;

[System.Serializable]
public class CharacterFlightHelper : CharacterMotor
{
    [SerializeField] private LayerMask layerMask;
    [SerializeField] private float raySpread = 0.5f;
    [SerializeField] private float sensitivity = 0.1f;
    /// <summary>
    /// This value can only be changed in the inspector, since its property has no setter.
    /// </summary>
    [SerializeField] private float speedActivationThreshold = 50f;

    public float RaySpread
    {
        get { return raySpread; }
    }

    public float Sensitivity
    {
        get { return sensitivity; }
    }

    public float SpeedActivationThreshold
    {
        get { return speedActivationThreshold; }
    }

    public LayerMask LayerMask
    {
        get { return layerMask; }
    }
}
