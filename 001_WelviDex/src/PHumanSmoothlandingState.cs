/*
 * Carries the human form through a smooth landing. Enter plays the smooth landing animation and
 * footstep cue. Each Act only applies gravity and moves the controller, so horizontal velocity
 * carries over unchanged. GuardFlying, GuardFalling and GuardGrounded pick the next state, with
 * falling held back for two seconds by a safeguard timer. Exit levels the body, spawns pooled
 * landing effects when enabled, fades the in-air layer out and raises the landed event.
 */
using System.Collections.Generic;
using UnityEngine;

public class PHumanSmoothlandingState<T> : StateTemplate<T>
{
    //movement
    private readonly Player player;
    private RaycastHit hitInfo;
    private Timer transitionSafeguard;

    private List<Vector3> pnts = new List<Vector3>();

    private FootSteps footSteps;

    public PHumanSmoothlandingState(T data) : base(data)
    {
        player = GetData<Player>();
        transitionSafeguard = new Timer(2f);
        // Looked up once at construction. Enter calls it without a null check, so a FootSteps
        // child must exist when the state is built.
        footSteps = player.GetComponentInChildren<FootSteps>();
    }

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        pnts.Clear();
        player.IkContainer.Grounder.weight = 0f;
        transitionSafeguard.Start();
        player.HumanFormSet.AnimatorReference.SetBool("isJumping", false);
        player.Flying.BoostedAfterLanding = false;

        player.HumanFormSet.AnimatorReference.Play("Smooth landing", Player.ANIMLAYER_HUMAN);
        footSteps.SmoothLanding();
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        player.Grounded = true;
        var cachedRotation = player.CachedTransform.rotation;
        var eulerRotation = cachedRotation.eulerAngles;
        eulerRotation.x = 0;
        eulerRotation.z = 0;
        cachedRotation.eulerAngles = eulerRotation;
        player.CachedTransform.rotation = cachedRotation;

        if (player.SpawnEffects)
        {
            Singleton<ObjectPool>.Instance.GetObjectForType("playerLandingTrails",
                true,
                player.CachedTransform.position);
            var particleObj = Singleton<ObjectPool>.Instance.GetObjectForType("playerLandingParticles",
                true, player.CachedTransform.position);

            if (particleObj != null)
            {
                // Setting the target makes the particles follow the player after it moves on.
                particleObj.GetComponent<FollowObject>().target = player.CachedTransform;
            }
        }

        player.HumanFormSet.AnimatorReference.SetBool("isOverGround", true);
        var layerWeight = player.HumanFormSet.AnimatorReference.GetLayerWeight(Player.ANIMLAYER_HUMAN_INAIR);
        // Fade time scales with the current weight: a weight of 1 fades out in 0.1 s.
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_INAIR, layerWeight, 0, layerWeight * 0.1f);

        player.RaiseOnLanded(new Player.PlayerEventArgs(player));
    }

    public bool GuardFlying()
    {
        // Flight resumes when transforming is allowed and nothing on LandingMask lies ahead,
        // ignoring triggers. The ray length is the speed clamped to 2..5, so a speed of 12 checks
        // 5 units and a speed of 1 checks 2.
        if (player.TransformAbility.Value &&
            Physics.Raycast(player.CachedTransform.position, player.Velocity.normalized,
                Mathf.Clamp(player.Velocity.magnitude, 2f, 5f), player.LandingMask, QueryTriggerInteraction.Ignore) == false)
        {
            return true;
        }

        return false;
    }

    public bool GuardFalling()
    {
        // After the two-second wait, this reports falling if no collider lies within 10 units
        // along the velocity or below, or if speed is under 0.5.
        if (transitionSafeguard.ResetIfDone())
        {
            var hitAlongVelocity = Physics.Raycast(player.CachedTransform.position, player.Velocity, 10f);
            var hitBelow = Physics.Raycast(player.CachedTransform.position, -Vector3.up, 10f);
            return ((hitAlongVelocity == false && hitBelow == false) || player.Velocity.magnitude < 0.5f);
        }

        return false;
    }

    public bool GuardGrounded()
    {
        return player.IsGrounded();
    }

    public override void Act(StateVisitor<T> visitor)
    {
        DefaultMove();
        player.LookAtMovementDirection();
    }

    public void DefaultMove()
    {
        var velocityAfterLanding = player.ApplyGravity(player.Movement.Velocity);
        player.Movement.Velocity = velocityAfterLanding;

        player.GroundNormal = Vector3.zero;
        player.SurfaceNormal = Vector3.zero;
        player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
    }
}
