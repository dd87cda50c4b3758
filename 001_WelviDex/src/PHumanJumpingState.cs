/*
 * Moves the human form through a jump. Enter flags the jump, plays a surface-dependent sound and
 * fades in the in-air animation layer. Each Act applies gravity, then the jump change from
 * player.Jump, and then moves the CharacterController by one frame of velocity.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class PHumanJumpingState<T> : StateTemplate<T>
{
    private readonly Player player;

    public PHumanJumpingState(T data) : base(data)
    {
        player = GetData<Player>();
    }

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        player.Jumping.IsJumping = true;
        // Entering a jump makes a dash available again.
        player.Dashing.Available = true;

        var audioStringForSurface = SurfaceAudioUtility.GetAudioStringForSurface(player.SurfaceBelow);
        MasterAudio.PlaySound3DFollowTransformAndForget(audioStringForSurface, player.CachedTransform, 0.5f);

        player.TransformBirdAnimationRoutine.Cancel();
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_INAIR, 0f, 1f, 0.1f);
        player.HumanFormSet.AnimatorReference.Play("Jump", Player.ANIMLAYER_HUMAN_INAIR);
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        // Cleared here so other states, such as the grounded state's sneak guard, see the jump as
        // finished.
        player.Jumping.IsJumping = false;
    }

    public override void Act(StateVisitor<T> visitor)
    {
        // With jumping disabled, the character is not moved at all this frame, not even by
        // gravity.
        if (!player.Jumping.Enabled)
            return;

        // Apply the gravity as our upward acceleration
        player.Movement.Velocity = player.ApplyGravity(player.Movement.Velocity);

        // Handle jumping:
        player.Movement.Velocity = player.Jump(player.Movement.Velocity);

        // Calculate actual motion
        var currentMovementOffset = player.Movement.Velocity * TimeManager.GlobalDeltaTime;

        // We always want the movement to be exactly horizontal relative to gravity
        player.GroundNormal = Vector3.zero;
        player.SurfaceNormal = Vector3.zero;
        player.Movement.CollisionFlags = player.Controller.Move(currentMovementOffset);

        player.LanternWrapper.CheckForWall();
    }
}
