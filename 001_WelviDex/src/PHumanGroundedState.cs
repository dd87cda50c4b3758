/*
 * Moves the human form on the ground and drives its grounded animation values. Each Act calls
 * Move, turns the player toward its motion, and writes lean and acceleration values to the
 * animator. Move turns camera-relative input into acceleration, integrates it into the shared
 * player.Movement.Velocity, fits the velocity to the ground, caps horizontal speed at walk or run
 * speed, then moves the CharacterController. The Guard methods are polled as transition tests, and
 * GuardJumping and GuardFalling also act when they return true.
 */
using WelviDex.Extensions;
using UnityEngine;

public sealed class PHumanGroundedState<T> : StateTemplate<T>
{
    private readonly Player player;
    private float horizontalSpeedLastFrame;
    private float yRotationLastFrame;
    private float dRot;

    public PHumanGroundedState(T data) : base(data)
    {
        player = GetData<Player>();
    }

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        Singleton<MusicHandler>.Instance.CurrentPlayerState = MusicHandler.PlayerState.Running;
        player.HumanFormSet.AnimatorReference.SetBool("isJumping", false);
        player.Grounded = true;
        player.controllerTargetHeight = 1.6f;
        // Seeding the last-frame speed lets a player who enters above walk speed, for example from
        // a landing, slow down over several frames instead of snapping to walk speed.
        horizontalSpeedLastFrame = player.Velocity.Horizontal().magnitude;
        yRotationLastFrame = player.CachedTransform.eulerAngles.y;
    }

    //Knockback-----------------------------------------------
    public bool GuardKnockback() => player.Knockback.IsKnockingBack;

    //Jump--------------------------------------
    public bool GuardJumping()
    {
        // A jump is refused while any interaction is listed. On success the jump always goes
        // straight up, unlike the sliding state, which can jump along the ground normal.
        if (player.JumpAbility.Value && player.MovementAllowed && player.JumpingAllowed && player.Interacts.Count == 0)
        {
            player.Jumping.JumpDir = Vector3.up;
            return true;
        }
        else
        {
            return false;
        }
    }

    //Sneak---------------------------------------
    public bool GuardSneaking() => player.ActionSet.Sneak.WasPressed && player.Jumping.IsJumping == false &&
                                   player.SneakingAllowed;

    //Falling--------------------------
    public bool GuardFalling()
    {
        if (player.IsGrounded() == false)
        {
            player.HumanFormSet.AnimatorReference.Play("Fall", Player.ANIMLAYER_HUMAN_INAIR);
            return true;
        }
        else
        {
            return false;
        }
    }

    //Slide-------------------------
    public bool GuardSliding() => player.TooSteep(player.GroundNormal.y) && player.TooSteep(player.NormalBelow.y);

    public override void Act(StateVisitor<T> visitor)
    {
        if (player.LanternAbility.Value)
        {
            player.LanternWrapper.Toggle();
        }

        Move();

        player.LookAtMovementDirection();

        player.LanternWrapper.CheckForWall();
        // Blends 10% of the way toward this frame's yaw change. LerpAngle handles the 0/360 wrap:
        // going from 359 to 1 gives a raw difference of -358, which is treated as +2, so from a
        // zero start dRot becomes 0.2.
        dRot = Mathf.LerpAngle(dRot, player.CachedTransform.eulerAngles.y - yRotationLastFrame, 0.1f);
        // if we're not far enough from top speed
        if (player.Velocity.Horizontal().magnitude <
            Mathf.Max(player.Movement.MovementSpeed.Value * player.Movement.MovementRunSpeedScale.Value) - 1f)
        {
            // disable lean
            dRot = 0;
        }

        // set animator param that controls lean
        player.HumanFormSet.AnimatorReference.SetFloat("deltaRotation", dRot);

        // Dot of two unit vectors: about 1 while accelerating along the motion, -1 while pushing
        // against it, and 0 with no input, since a normalized zero vector is zero.
        var dVel = Vector3.Dot(player.Movement.Acceleration.normalized, player.Movement.Velocity.normalized);
        player.HumanFormSet.AnimatorReference.SetFloat("deltaVelocity", dVel);

        yRotationLastFrame = player.CachedTransform.eulerAngles.y;
    }

    public void Move()
    {
        if (!player.MovementAllowed)
            return;

        player.Movement.Acceleration = Singleton<CameraController>.Instance.CachedTransform.TransformDirection(player.Movement.inputMoveDirection) *
                                       player.Movement.AccelerationStrength;

        // Apply the acceleration to the velocity
        player.Movement.Velocity += player.Movement.Acceleration * TimeManager.GlobalDeltaTime;

        // Project the velocity onto the current ground
        player.Movement.Velocity = player.AdjustVectorToNormal(player.Movement.Velocity, player.GroundNormal);

        // Clamp the velocity to the maximum slope
        player.Movement.Velocity = player.ClampVectorToMaxSlope(player.Movement.Velocity, player.GroundNormal);

        // Apply the gravity
        player.Movement.Velocity = player.ApplyGravity(player.Movement.Velocity);

        // If there is no acceleration, apply a drag to the character controller
        if (player.Movement.Acceleration == Vector3.zero)
            player.Movement.Velocity += -(player.Movement.Velocity.Horizontal().normalized * Mathf.Min(player.Characteristics.Drag * TimeManager.GlobalDeltaTime, player.Movement.Velocity.Horizontal().magnitude));

        // Velocity is split so that only the horizontal speed gets capped; the vertical part,
        // which carries gravity, passes through unchanged. The drag above never removes more than
        // the current horizontal speed, so it stops the player rather than reversing them.
        var vertical = player.Movement.Velocity.Vertical();
        var horizontal = player.Movement.Velocity.Horizontal();

        var speed = horizontal.magnitude;
        var inputMag = player.Movement.inputRaw.magnitude;
        var newLerp = speed;
        var walkSpeed =  player.Movement.MovementWalkSpeedScale.ModifiedValue * player.Movement.MovementSpeed.Value;
        var runSpeed = player.Movement.MovementRunSpeedScale.ModifiedValue * player.Movement.MovementSpeed.Value;
        // The direction alone is kept; the capped speed is applied to it below.
        horizontal.Normalize();
        player.LanternWrapper.SetRunOffset(false);
        // The walk cap applies only to light stick input that still produces acceleration. With
        // zero acceleration (no input), the code falls to the run cap and drag alone slows the
        // player.
        if (inputMag < 0.5f && (!Mathf.Approximately(player.Movement.Acceleration.sqrMagnitude, 0.0f)))  //Walk
        {
            if (horizontalSpeedLastFrame > walkSpeed) //Approach walkspeed if above MaxWalkspeed
            {
                // Decays from last frame's speed instead of clamping. With a last speed of 4, a
                // current speed of 4, Drag 2 and dt 0.02, the new speed is 4 - 4*2*0.02 = 3.84.
                // This repeats each frame until the speed is at or below walk speed.
                newLerp = horizontalSpeedLastFrame - player.Movement.Velocity.Horizontal().magnitude * player.Characteristics.Drag * TimeManager.GlobalDeltaTime;
            }
            else
            {
                newLerp = Mathf.Min(newLerp, walkSpeed);
            }
        }
        else
        {
            newLerp = Mathf.Min(newLerp, runSpeed);
            player.LanternWrapper.SetRunOffset(true);
        }

        newLerp = Mathf.Max(newLerp, 0f);
        player.Movement.Velocity = vertical + horizontal * newLerp;

        // The push-down grows with horizontal speed and never drops below stepOffset, pressing the
        // controller toward the ground harder the faster it moves.
        player.Movement.pushDownOffset = Mathf.Max(player.Controller.stepOffset, player.Movement.Velocity.Horizontal().magnitude);

        if (player.Grounded)
            player.Movement.Velocity -= player.Movement.pushDownOffset * Vector3.up;

        // The sliding state reads a zero GroundNormal as no contact and skips its frame.
        player.GroundNormal = Vector3.zero;
        player.SurfaceNormal = Vector3.zero;
        if (player.Movement.Velocity != Vector3.zero)
            player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);

        horizontalSpeedLastFrame = newLerp;
    }
}
