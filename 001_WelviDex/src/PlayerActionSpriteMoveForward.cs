/*
 * After the base Awake, binds the character action set's Forward action.
 */
using System;
using UnityEngine;

public class PlayerActionSpriteMoveForward : PlayerActionSprite
{
    protected override void Awake()
    {
        base.Awake();
        this.Action = ActionSets.GetSet<CharacterActionSet>().Forward;
    }
}
