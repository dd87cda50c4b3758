/*
 * Moves the human form while sneaking. Enter blends in the sneak animation layer and hides the
 * lantern. Each Act sets the velocity from input at one of two fixed sneak speeds, adds gravity
 * and a light push-down, and moves the controller. Pressing sneak again leaves through
 * GuardGrounded.
 */
using UnityEngine;

public class PHumanSneakingState<T> : StateTemplate<T>
{
    private readonly Player player;

    public PHumanSneakingState(T data) : base(data)
    {
        player = GetData<Player>();
    }

    // Before we enter the state
    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        player.HumanFormSet.AnimatorReference.SetBool("isJumping", false);
        player.Grounded = true;
        player.HumanFormSet.AnimatorReference.SetBool("isSneaking", true);
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_SNEAK, 0f, 1f, 0.25f);
        player.LanternWrapper.Hide();
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        player.HumanFormSet.AnimatorReference.SetBool("isSneaking", false);
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_SNEAK, 1f, 0f, 0.25f);
    }

    public bool GuardGrounded() => player.ActionSet.Sneak.WasPressed;

    public bool GuardFalling()
    {
        // Triggers on a frame where the ground test fails while Grounded is still set. Lifting by
        // pushDownOffset * dt takes back the downward offset Move added on that frame.
        if (player.Grounded && !player.IsGrounded())
        {
            player.CachedTransform.position += player.Movement.pushDownOffset * Vector3.up * TimeManager.GlobalDeltaTime;
            player.HumanFormSet.AnimatorReference.Play("Fall", Player.ANIMLAYER_HUMAN_INAIR);
            return true;
        }

        return false;
    }

    public override void Act(StateVisitor<T> visitor)
    {
        Move();
        player.LookAtMovementDirection();
    }

    public void Move()
    {
        if (!player.MovementAllowed)
            return;

        var inputMag = player.Movement.inputRaw.magnitude;

        player.Movement.Velocity = player.ApplyInputVelocityChange(player.Movement.Velocity);
        // Speed is set outright rather than accelerated: light input uses SneakingSpeedScale and
        // stronger input uses SneakingRunSpeedScale. A zero velocity stays zero, since normalizing
        // it gives zero.
        if (inputMag < 0.5f)
        {
            player.Movement.Velocity = player.Movement.Velocity.normalized * player.Movement.MovementSpeed.Value * player.Movement.SneakingSpeedScale.Value;
        }
        else if (inputMag >= 0.5f)
        {
            player.Movement.Velocity = player.Movement.Velocity.normalized * player.Movement.MovementSpeed.Value * player.Movement.SneakingRunSpeedScale.Value;
        }

        player.Movement.Velocity = player.ApplyGravity(player.Movement.Velocity);
        // A quarter of the grounded state's push-down rule. For example, stepOffset 0.3 and
        // horizontal speed 2 give max(0.3, 2) * 0.25 = 0.5.
        player.Movement.pushDownOffset = Mathf.Max(player.Controller.stepOffset, new Vector3(
            player.Movement.Velocity.x, 0.0f, player.Movement.Velocity.z).magnitude) * 0.25f;

        if (player.Grounded)
        {
            player.Movement.Velocity -= player.Movement.pushDownOffset * Vector3.up;
        }
        
        player.GroundNormal = Vector3.zero;
        player.SurfaceNormal = Vector3.zero;
        player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
    }
}
