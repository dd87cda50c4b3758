/*
 * Compares a shared Transform with the player's cached Transform, which is read from
 * Player.Instance once when the task starts. Two nulls count as a match, one null counts as a
 * mismatch, and otherwise the Transforms are compared with Equals.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;

[TaskCategory("Basic/SharedVariable"), TaskDescription("Returns success if the variable value is equal to the player transform.")]
public class TransformIsPlayer : Conditional {
    [UnityEngine.Tooltip("The first variable to compare")]
    public SharedTransform variable;
    private Transform playerTransform;

    public override void OnStart() {
        // Captured once per start, so a player Transform that changes during the task is not seen
        // until it restarts.
        playerTransform = global::Player.Instance.CachedTransform;
        base.OnStart();
    }

    public override TaskStatus OnUpdate() {
        // An empty variable cannot match an existing player.
        if (variable.Value == null && playerTransform != null) {
            return TaskStatus.Failure;
        }

        // When both are null, the task treats them as equal and succeeds.
        if (variable.Value == null && playerTransform == null) {
            return TaskStatus.Success;
        }
        
        return variable.Value.Equals(playerTransform) ? TaskStatus.Success : TaskStatus.Failure;
    }

    public override void OnReset()
    {
        // The shared variable binding is dropped as well, so it must be reassigned before reuse.
        variable = null;
        playerTransform = null;
    }
}
