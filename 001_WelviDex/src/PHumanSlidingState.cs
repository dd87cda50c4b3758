/*
 * Slides the human form down ground too steep to stand on. Enter starts the slide animation and
 * fades the slide audio in; Exit reverses both. Each Act pushes the velocity downhill along the
 * surface, applies gravity, caps the speed and moves the controller. The guards pick falling,
 * jumping or grounded from the collision flags and how steep the ground and the surface below are.
 */
using UnityEngine;
using WelviDex.Extensions;

public class PHumanSlidingState<T> : StateTemplate<T>
{
    public PHumanSlidingState(T data) : base(data)
    {
        player = GetData<Player>();
    }

    private readonly Player player;

    public override void Enter(StateVisitor<T> visitor, string[] args)
    {
        player.Grounded = true;
        player.HumanFormSet.AnimatorReference.SetBool("isSliding", true);
        player.HumanFormSet.AnimatorReference.CrossFade("Slide", 0.25f, Player.ANIMLAYER_HUMAN);
        // Upward motion is dropped on entry, so a slide entered while rising does not carry the
        // player up the slope.
        if(player.Velocity.y > 0)
            player.Movement.Velocity = player.Movement.Velocity.Horizontal();
        player.Sliding.IsSliding = true;
        player.StartCoroutine(player.SlidingAudioSource.FadeAudioSourceVolume(0.0f, 1.0f, 0.15f));
    }

    public override void Exit(StateVisitor<T> visitor)
    {
        player.HumanFormSet.AnimatorReference.SetBool("isSliding", false);
        player.HumanFormSet.ModelReference.transform.rotation = Quaternion.identity;
        player.Sliding.IsSliding = false;
        player.StartCoroutine(player.SlidingAudioSource.FadeAudioSourceVolume(1.0f, 0.0f, 0.15f));  
    }

    public bool GuardFalling()
    {
        // Reports falling when the controller touched nothing below on its last move, or when it
        // is off the ground and neither normal counts as too steep.
        var result = player.Movement.CollisionFlags.Has(CollisionFlags.Below) == false || (player.IsGrounded() == false &&
                                                                                           player.TooSteep(player.GroundNormal.y) == false &&
                                                                                           player.TooSteep(player.NormalBelow.y) == false);
        return result;
    }

    public bool GuardJumping()
    {
        var result = player.JumpAbility.Value && player.JumpingAllowed;
        if(result)
        {
            // On ground steeper than the jump's own MaxSlope, the jump goes out along the surface
            // normal instead of straight up.
            if(player.TooSteep(player.GroundNormal.y, player.Jumping.MaxSlope))
            {
                player.Jumping.JumpDir = player.GroundNormal;
            }
            else
            {
                player.Jumping.JumpDir = Vector3.up;
            }
        }

        return result;
    }

    public bool GuardGrounded() => player.IsGrounded() && player.TooSteep(player.GroundNormal.y) == false &&
                                   player.TooSteep(player.NormalBelow.y) == false;

    //GROUND----------------------

    public override void Act(StateVisitor<T> visitor)
    {
        // GroundNormal is zeroed after each move below, so a zero value means nothing has set it
        // since. In that case the frame is skipped and the velocity is left unchanged.
        if (player.GroundNormal == Vector3.zero)
            return;

        float groundNormalX = player.GroundNormal.x;
        float groundNormalY = player.GroundNormal.y;
        float groundNormalZ = player.GroundNormal.z;
        float sqrtXZ = Mathf.Sqrt((Mathf.Pow(groundNormalX, 2)) + (Mathf.Pow(groundNormalZ, 2)));

        // Unit downhill direction along the surface for a unit normal. For n = (0.6, 0.8, 0),
        // sqrtXZ is 0.6 and dirBase is (0.8, -0.6, 0), which is perpendicular to n.
        var dirBase = new Vector3((groundNormalX * groundNormalY) / sqrtXZ, 
            -sqrtXZ, 
            (groundNormalZ * groundNormalY)/ sqrtXZ);

        player.Movement.Velocity += dirBase * TimeManager.GlobalDeltaTime * player.Movement.Gravity;
        player.Movement.Velocity = player.ApplyGravity(player.Movement.Velocity);

        player.GroundNormal = Vector3.zero;
        player.SurfaceNormal = Vector3.zero;

        player.Movement.Velocity = player.Movement.Velocity.normalized * Mathf.Clamp(player.Movement.Velocity.magnitude, 0.1f, player.Sliding.SlideMaxSpeed);

        if (player.Movement.Velocity != Vector3.zero)
            player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);

        player.LookAtMovementDirection();
    }
}
