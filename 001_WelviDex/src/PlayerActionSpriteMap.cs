/*
 * After the base Awake, binds the interface action set's GamePause action.
 */
using System;
using UnityEngine;

public class PlayerActionSpriteMap : PlayerActionSprite
{
    protected override void Awake()
    {
        base.Awake();
        this.Action = ActionSets.GetSet<InterfaceActionSet>().GamePause;
    }
}
