using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Player")]
[TaskDescription("Apply a knockback on the player.")]
public class KnockbackPlayer : Action {
    [Tooltip("The strength")]
    public SharedFloat knockbackStrength;

    public override TaskStatus OnUpdate() {
        // The push points from this agent toward the player, with a length equal to
        // knockbackStrength.
        var diff = Player.Instance.CachedTransform.position - transform.position;
        // If the two positions coincide, the direction is zero and no push is applied.
        diff.Normalize();
        Player.Instance.ApplyKnockback(diff * knockbackStrength.Value);
        return TaskStatus.Success;
    }

    public override void OnReset() {
        knockbackStrength = 1;
    }
}
