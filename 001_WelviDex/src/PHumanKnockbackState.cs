/*
 * Slides the player back after a hit. Enter captures the knockback force and switches to the
 * full-body slide animation. Act scales that force by a falloff curve over time and moves the
 * controller. GuardGrounded ends the state once horizontal speed reaches zero or the controller
 * hits something at its sides.
 */
using WelviDex.Extensions;
using UnityEngine;

public class PHumanKnockbackState<T> : StateTemplate<T>
{
    private readonly Player player;
    private Vector3 fullForce;
    private float enterTime = 0f;

    public PHumanKnockbackState(T data) : base(data)
    {
        player = GetData<Player>();
    }

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        fullForce = player.Knockback.Force;
        enterTime = Time.time;
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_INAIR, 1f, 0f, 0f);
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 0f, 1f, 0.25f);
        player.HumanFormSet.AnimatorReference.Play("Knockback Slide", Player.ANIMLAYER_HUMAN_FULLBODY);
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 1f, 0f, 0.5f);
        MecanimUtility.PlayAnimationWithDelay(player.HumanFormSet.AnimatorReference, "empty", Player.ANIMLAYER_HUMAN_FULLBODY, 0.5f, 0);
        // Clearing the flag stops the grounded state's GuardKnockback from sending the player
        // straight back into this state.
        player.Knockback.IsKnockingBack = false;
    }

    //GROUND----------------------
    public bool GuardGrounded() => Mathf.Approximately(player.Velocity.Horizontal().sqrMagnitude, 0f) ||
                                   (player.Movement.CollisionFlags & CollisionFlags.Sides) != 0;

    public override void Act(StateVisitor<T> visitor)
    {
        var vertical = player.Movement.Velocity.Vertical();

        player.ApplyGravity(vertical);

        var currentTime = Time.time - enterTime;
        var l = currentTime / player.Knockback.MaxKnockbackLength;
        // Lerp clamps progress to 0..1. For example, with MaxKnockbackLength 0.5 and 0.25 s
        // elapsed, the curve is evaluated at 0.5; any time past the length evaluates it at 1.
        var easeInTime = Mathf.Lerp(0f, 1f, l);

        player.Movement.Velocity = fullForce * player.Knockback.ForceFalloff.Evaluate(easeInTime) + vertical;

        player.GroundNormal = Vector3.zero;
        player.SurfaceNormal = Vector3.zero;
        player.Movement.Velocity -= player.Movement.pushDownOffset * Vector3.up;
        player.Movement.CollisionFlags = player.Controller.Move(player.Velocity * TimeManager.GlobalDeltaTime);

        if (!Mathf.Approximately(player.Velocity.Horizontal().sqrMagnitude, 0f))
        {
            // Faces opposite the horizontal velocity, so the player's back leads the slide.
            player.CachedTransform.rotation = Quaternion.LookRotation(-player.Velocity.Horizontal().normalized);
        }
    }
}
