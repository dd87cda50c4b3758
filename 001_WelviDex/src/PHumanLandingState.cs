/*
 * Steers the human form in the air during a landing. Enter records the entry heading and
 * horizontal speed. Each Act turns the body toward camera-relative input within a limited angle of
 * that heading, lets input raise or lower the speed up to the entry speed, and applies gravity.
 * The guards hand over to grounded, sliding or falling; falling is only considered after a
 * two-second safeguard timer. Exit levels the body, plays the landing animation and raises the
 * landed event.
 */
using System.Collections.Generic;
using WelviDex.Extensions;
using UnityEngine;

public class PHumanLandingState<T> : StateTemplate<T>
{
    //movement
    private float enterHorizontalSpeed;
    private readonly Player player;
    private RaycastHit hitInfo;
    private Timer transitionSafeguard;

    private readonly float minAngle = -55f;
    private readonly float maxAngle = 55f;
    /// <summary>
    /// Current horizontal speed. It starts at the entry speed and stays between 0.1 and that entry
    /// speed.
    /// </summary>
    private float speed = 5f;
    private List<Vector3> pnts = new List<Vector3>();

    public PHumanLandingState(T data) : base(data)
    {
        player = GetData<Player>();
        transitionSafeguard = new Timer(2f);
    }

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        pnts.Clear();
        player.IkContainer.Grounder.weight = 0f;
        transitionSafeguard.Start();
        player.HumanFormSet.AnimatorReference.SetBool("isJumping", false);
        player.Flying.BoostedAfterLanding = false;
        // A heading already set by an earlier state is kept. Exit clears it, so the next landing
        // records a fresh one.
        if (player.Movement.ForwardAtEnter == Vector3.zero)
            player.Movement.ForwardAtEnter = player.CachedTransform.forward;

        speed = player.Velocity.Horizontal().magnitude;
        enterHorizontalSpeed = speed;
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        player.Grounded = true;
        player.Movement.ForwardAtEnter = Vector3.zero;
        var cachedRotation = player.CachedTransform.rotation;
        var eulerRotation = cachedRotation.eulerAngles;
        eulerRotation.x = 0;
        eulerRotation.z = 0;
        cachedRotation.eulerAngles = eulerRotation;
        player.CachedTransform.rotation = cachedRotation;
        player.HumanFormSet.AnimatorReference.Play("Normal landing", Player.ANIMLAYER_HUMAN);
        var layerWeight = player.HumanFormSet.AnimatorReference.GetLayerWeight(Player.ANIMLAYER_HUMAN_INAIR);
        // Fade time scales with the current layer weight: a weight of 1 fades out in 0.15 s, and
        // 0.4 fades out in 0.06 s.
        MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_INAIR, layerWeight, 0, layerWeight * 0.15f);
        player.HumanFormSet.AnimatorReference.SetBool("isOverGround", true);

        player.RaiseOnLanded(new Player.PlayerEventArgs(player));
    }

    public bool GuardFalling()
    {
        // This guard cannot trigger until the safeguard timer is done. After that it reports
        // falling when neither a 10-unit ray along the velocity nor one straight down hits
        // anything, or when speed drops below 0.5.
        if (transitionSafeguard.ResetIfDone())
        {
            var hitAlongVelocity = Physics.Raycast(player.CachedTransform.position, player.Velocity, 10f);
            var hitBelow = Physics.Raycast(player.CachedTransform.position, -Vector3.up, 10f);
            return ((hitAlongVelocity == false && hitBelow == false) || player.Velocity.magnitude < 0.5f);
        }

        return false;
    }

    public bool GuardSliding() => player.TooSteep(player.GroundNormal.y) && player.TooSteep(player.NormalBelow.y);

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
        // Forward input is clamped to 0..1, so pulling back does not aim the target heading behind
        // the camera.
        var forwardCam = Singleton<CameraController>.Instance.Camera.transform.TransformDirection(new Vector3(player.Movement.inputRaw.x, 0.0f, Mathf.Clamp01(player.Movement.inputRaw.y))).Horizontal().normalized;
        var angle = Vector3.Angle(player.Movement.ForwardAtEnter, forwardCam);
        angle = Mathfx.ClampAngleSimple(Mathf.Abs(angle), minAngle, maxAngle);

        var cross = Vector3.Cross(player.Movement.ForwardAtEnter, forwardCam);
        // The sign of cross.y picks whether to turn left or right of the entry heading, keeping
        // the target within the clamped angle of ForwardAtEnter.
        forwardCam = Quaternion.AngleAxis(angle, cross.y * Vector3.up) * player.Movement.ForwardAtEnter;

        var cameraRotation = Quaternion.LookRotation(forwardCam, Vector3.up);
        // Turning rate scales with sideways input, so with no horizontal stick input the body does
        // not rotate.
        player.CachedTransform.rotation = Quaternion.Slerp(player.CachedTransform.rotation, cameraRotation, TimeManager.GlobalDeltaTime * player.Movement.AirRotationControl * Mathf.Abs(player.Movement.inputRaw.x));

        var inputDirection = Singleton<CameraController>.Instance.Camera.transform.TransformDirection(player.Movement.inputMoveDirection).normalized.Horizontal();
        var dot = Vector3.Dot(inputDirection, player.CachedTransform.forward);
        // Rounds the dot product away from zero to -1, 0 or 1. For example, 0.3 gives 1 and -0.2
        // gives -1, so any input ahead speeds up and any input behind slows down at the same rate.
        var coeff = (int)Mathf.Sign(dot) * Mathf.CeilToInt(Mathf.Abs(dot));

        speed += coeff * inputDirection.magnitude * TimeManager.GlobalDeltaTime * player.Movement.AirSpeedControl;
        speed = Mathf.Clamp(Mathf.Abs(speed), 0.1f, enterHorizontalSpeed);

        player.Movement.Velocity = player.CachedTransform.forward.Horizontal() * speed + player.Movement.Velocity.Vertical();
        player.Movement.Velocity = player.ApplyGravity(player.Velocity);

        player.GroundNormal = Vector3.zero;
        player.SurfaceNormal = Vector3.zero;
        player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
    }
}
