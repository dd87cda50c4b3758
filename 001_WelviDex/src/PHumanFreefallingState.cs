/*
 * Drives the human freefall. Enter clears grounding, forces the in-air animation layer to full
 * weight and hides the lantern. Act smooths steering input for the animator, accelerates along
 * camera-relative input, adds gravity, caps speed at MaxFallSpeed and turns the body toward its
 * velocity. GuardFlying and GuardSmoothlanding test transition conditions, and HandleWhiskers sums
 * a horizontal push away from nearby walls.
 */
using WelviDex.Extensions;
using UnityEngine;

public class PHumanFreefallingState<T> : StateTemplate<T>
{
	private readonly Player player;
	private StateVisitor<T> visitor;
	private float fallRotation;
	private float rotationSpeed = 4f;

	public PHumanFreefallingState(T data)
		: base(data)
	{
		player = GetData<Player>();
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		this.visitor = visitor;
		player.Grounded = false;
		player.IkContainer.Grounder.weight = 0f;
		player.HumanFormSet.AnimatorReference.SetBool("isOverGround", false);
		if (player.HumanFormSet.AnimatorReference.GetLayerWeight(Player.ANIMLAYER_HUMAN_INAIR) != 1f)
		{
			player.HumanFormSet.AnimatorReference.SetLayerWeight(Player.ANIMLAYER_HUMAN_INAIR, 1f);
		}
		player.LanternWrapper.Hide();
	}

	public bool GuardFlying()
	{
		return player.TransformAbility.Value && player.ChangeStateAllowed && !player.LanternWrapper.IsTransitioning;
	}

	public bool GuardSmoothlanding()
	{
		Ray ray = new Ray(player.CachedTransform.position, player.Velocity);
		float maxDistance = player.Velocity.normalized.magnitude * 6f;
		// Lands when the ground check passes while Grounded is still false; otherwise a sphere
		// cast of up to six units along the velocity must hit an upward-facing surface below the
		// player.
		bool reachedGround = !player.Grounded && player.IsGrounded();
		RaycastHit hitInfo = default(RaycastHit);
		if (reachedGround)
		{
			return true;
		}
		if (Physics.SphereCast(ray, player.Controller.radius, out hitInfo, maxDistance, player.LandingMask))
		{
			return hitInfo.normal.y > 0.3f && hitInfo.point.y < player.CachedTransform.position.y;
		}
		return false;
	}

	public override void Act(StateVisitor<T> visitor)
	{
		float bankLeft = player.BankLeftAbility.Value;
		float bankRight = player.BankRightAbility.Value;
		float x = player.MoveAbility.Value.x;
		// The target is x plus half the bank difference, approached at rotationSpeed times the
		// frame time.
		fallRotation = Mathf.Lerp(fallRotation, x + (bankRight + 1f) * 0.5f - (bankLeft + 1f) * 0.5f, rotationSpeed * TimeManager.GlobalDeltaTime);
		player.HumanFormSet.AnimatorReference.SetFloat("horizontalInput", fallRotation);
		player.Movement.Acceleration = Singleton<CameraController>.Instance.CachedTransform.TransformDirection(player.Movement.inputMoveDirection) * player.Movement.AccelerationStrength * player.Movement.FallingAccelerationMultiplier;
		player.Movement.Velocity += player.Movement.Acceleration * TimeManager.GlobalDeltaTime;
		player.Movement.Velocity = player.ApplyGravity(player.Movement.Velocity);
		// Caps speed at MaxFallSpeed while keeping direction: speed 40 with a cap of 30 becomes 30
		// along the same line.
		float cappedSpeed = Mathf.Min(player.Movement.Velocity.magnitude, player.Movement.MaxFallSpeed);
		player.Movement.Velocity = player.Movement.Velocity.normalized * cappedSpeed;
		player.GroundNormal = Vector3.zero;
		player.SurfaceNormal = Vector3.zero;
		player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
		if (player.Velocity != Vector3.zero)
		{
			Debug.DrawRay(player.CachedTransform.position, player.CachedTransform.forward * 10f);
			Quaternion to = Quaternion.LookRotation(player.Velocity);
			// Using the frame time as the Lerp factor turns only a small share toward the velocity
			// each frame, for example 2% at 0.02 s.
			player.CachedTransform.rotation = Quaternion.Lerp(player.CachedTransform.rotation, to, TimeManager.GlobalDeltaTime);
		}
	}

	public Vector3 HandleWhiskers(Vector3 pos)
	{
		Vector3 push = Vector3.zero;
		Vector3 flatForward = new Vector3(player.CachedTransform.forward.x, 0f, player.CachedTransform.forward.z);
		Vector3 flatLeft = new Vector3(0f - player.CachedTransform.right.x, 0f, 0f - player.CachedTransform.right.z);
		Ray[] rays = new Ray[4]
		{
			new Ray(pos, flatForward),
			new Ray(pos, -flatForward),
			new Ray(pos, flatLeft),
			new Ray(pos, -flatLeft)
		};
		for (int i = 0; i < rays.Length; i++)
		{
			Ray ray = rays[i];
			if (Physics.Raycast(ray, out var hitInfo, 5f))
			{
				Debug.DrawRay(ray.origin, ray.direction * 5f, Color.green);
				// Each hit pushes opposite its ray, more strongly the nearer the wall: a hit at 1
				// unit adds 0.8 and one at 5 units adds nothing, and the four pushes are summed.
				Vector3 wallPush = -ray.direction.Horizontal() * (1f - hitInfo.distance / 5f) * 1f;
				push += wallPush;
			}
			else
			{
				Debug.DrawRay(ray.origin, ray.direction * 5f, Color.red);
			}
		}
		return push;
	}
}
