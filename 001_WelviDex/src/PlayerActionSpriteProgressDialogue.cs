/*
 * After the base Awake, binds the interface action set's ProgressDialogue action.
 */
using System;
using UnityEngine;

public class PlayerActionSpriteProgressDialogue : PlayerActionSprite
{
    protected override void Awake()
    {
        base.Awake();
        this.Action = ActionSets.GetSet<InterfaceActionSet>().ProgressDialogue;
    }
}
