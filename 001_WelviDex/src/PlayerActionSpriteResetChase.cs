/*
 * After the base Awake, binds the camera action set's Reset action and copies the serialized
 * alternative flag into Alternative.
 */
using System;
using UnityEngine;

public class PlayerActionSpriteResetChase : PlayerActionSprite
{
    [SerializeField]
    private bool alternative;

    protected override void Awake()
    {
        base.Awake();
        this.Action = ActionSets.GetSet<CameraActionSet>().Reset;
        this.Alternative = this.alternative;
    }
}
