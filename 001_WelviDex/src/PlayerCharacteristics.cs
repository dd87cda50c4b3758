/*
 * Serializable mass and drag values, both defaulting to 2, settable from the inspector or code.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCharacteristics
{
    [SerializeField]
    private float mass = 2.0f;
    [SerializeField]
    private float drag = 2.0f;

    public float Mass { get { return mass; } set { mass = value; } }
    public float Drag { get { return drag; } set { drag = value; } }
}
