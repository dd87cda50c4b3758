/*
 * CharacterMotor with an added sprinting flag and a sprint speed scale, inspector-limited to 0 to
 * 2, default 0.9.
 */
using System;
using UnityEngine;

[Serializable]
public class SprintMotor : CharacterMotor
{
    [SerializeField]
    private bool isSprinting = false;
    public bool IsSprinting { get { return isSprinting; } set { isSprinting = value; } }

    [SerializeField, Range(0, 2)]
    private float sprintSpeedScale = 0.9f;
    public float SprintSpeedScale { get { return sprintSpeedScale; } set { sprintSpeedScale = value; } }


}
