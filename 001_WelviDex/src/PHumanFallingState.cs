/*
 * Handles the human form's fall with a nested state machine whose Root has three children,
 * Minimal, Light and Full, each moving the player differently. Enter picks Minimal or Full by
 * horizontal speed, and Act advances the inner visitor once per outer frame. The public Guard
 * methods test conditions from player flags, velocity and ray or sphere casts, and
 * GuardFreefalling predicts a landing by stepping a gravity arc in GetLandingPoint.
 */
using WelviDex.Extensions;
using UnityEngine;

public class PHumanFallingState<T> : StateTemplate<T>
{
	private readonly Player player;
	private float enterHorizontalSpeed;
	/// <summary>
	/// Horizontal speed used by Full; Enter seeds it from the current horizontal speed, and Full
	/// raises or lowers it from there.
	/// </summary>
	private float speed = 5f;
	private float minAngle = -55f;
	private float maxAngle = 55f;

	private State<PHumanFallingState<T>> Root { get; set; }
	private StateVisitor<PHumanFallingState<T>> InnerVisitor { get; set; }

	public PHumanFallingState(T data)
		: base(data)
	{
		player = GetData<Player>();
		Root = new State<PHumanFallingState<T>>("Root", this);
		State<PHumanFallingState<T>> minimal = Root.AddChild("Minimal").Act(Minimal);
		State<PHumanFallingState<T>> light = Root.AddChild("Light").Act(Light);
		State<PHumanFallingState<T>> full = Root.AddChild("Full").Act(Full);
		// Minimal moves on to Light as soon as there is any raw input, storing the camera-relative
		// flat input direction as ForwardAtEnter.
		minimal.To(light).When(delegate
		{
			if (player.Movement.inputRaw != Vector2.zero)
			{
				Vector3 inputDirection = Singleton<CameraController>.Instance.CachedTransform.transform.TransformDirection(player.Movement.inputMoveDirection).Horizontal();
				player.Movement.ForwardAtEnter = inputDirection;
				Debug.DrawRay(player.CachedTransform.position, inputDirection);
				Debug.DrawRay(player.CachedTransform.position, player.Movement.ForwardAtEnter);
				return true;
			}
			return false;
		});
		// Light moves on to Full once the input direction is within 3 degrees of ForwardAtEnter;
		// Light rewrites that value from input every frame, so steady input soon qualifies.
		light.To(full).When(delegate
		{
			Vector3 inputDirection = Singleton<CameraController>.Instance.CachedTransform.transform.TransformDirection(player.Movement.inputMoveDirection).Horizontal();
			float angle = Vector3.Angle(player.Movement.ForwardAtEnter, inputDirection);
			return angle < 3f;
		});
		InnerVisitor = new StateVisitor<PHumanFallingState<T>>(Root, minimal);
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		player.IkContainer.Grounder.weight = 0f;
		player.Grounded = false;
		player.controllerTargetHeight = 1.6f;
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, 2, 0f, 1f, 0.15f);
		DebugUtils.DrawArrow(player.CachedTransform.position, new Vector3(player.Velocity.x, 0f, 0f) * TimeManager.GlobalDeltaTime, Color.red, 5f, 0.25f, 20f);
		DebugUtils.DrawArrow(player.CachedTransform.position, new Vector3(0f, player.Velocity.y, 0f) * TimeManager.GlobalDeltaTime, Color.green, 5f, 0.25f, 20f);
		DebugUtils.DrawArrow(player.CachedTransform.position, new Vector3(0f, 0f, player.Velocity.z) * TimeManager.GlobalDeltaTime, Color.blue, 5f, 0.25f, 20f);
		speed = player.Velocity.Horizontal().magnitude;
		enterHorizontalSpeed = speed;
		player.Movement.ForwardAtEnter = player.CachedTransform.forward;
		// Entry below 2.5 horizontal speed starts in Minimal with no steering; 3, for example,
		// starts in Full.
		if (speed < 2.5f)
		{
			InnerVisitor.ChangeState("Minimal");
		}
		else
		{
			InnerVisitor.ChangeState("Full");
		}
	}

	public bool GuardKnockback()
	{
		return player.Knockback.IsKnockingBack;
	}

	public bool GuardFlying()
	{
		return player.TransformAbility.Value && player.ChangeStateAllowed && !player.LanternWrapper.IsTransitioning;
	}

	public bool GuardFreefalling()
	{
		// 625 is 25 squared, so any speed above 25 counts at once; slower falls count only when no
		// landing point lies within 50 units of the predicted arc.
		if (player.Velocity.sqrMagnitude <= 625f)
		{
			return !GetLandingPoint(player.CachedTransform.position, player.Velocity, 50f, player.Characteristics.Mass);
		}
		return true;
	}

	public bool GuardLanding()
	{
		Ray ray = new Ray(player.CachedTransform.position, player.Velocity);
		// Six units for any nonzero velocity, and zero when not moving.
		float maxDistance = player.Velocity.normalized.magnitude * 6f;
		// Lands if the ground check turns true while Grounded is still false, or if the last move
		// reported only a Below collision; the exact comparison means Below together with Sides
		// does not match.
		if ((!player.Grounded && player.IsGrounded()) || player.Movement.CollisionFlags == CollisionFlags.Below)
		{
			return true;
		}
		// Otherwise a controller-radius sphere cast along the velocity must hit an upward-facing
		// surface (normal y above 0.3) lying below the player.
		if (Physics.SphereCast(ray, player.Controller.radius, out var hitInfo, maxDistance, player.LandingMask) && hitInfo.normal.y > 0.3f)
		{
			return hitInfo.point.y < player.CachedTransform.position.y;
		}
		return false;
	}

	public override void Act(StateVisitor<T> visitor)
	{
		InnerVisitor.Update();
	}

	private void Minimal(StateVisitor<PHumanFallingState<T>> visitor)
	{
		player.GroundNormal = Vector3.zero;
		player.SurfaceNormal = Vector3.zero;
		// Applies gravity, then caps horizontal speed at run speed while keeping vertical speed
		// unchanged.
		player.Movement.Velocity = player.ApplyGravity(player.Velocity);
		float runSpeed = player.Movement.MovementSpeed.Value * player.Movement.MovementRunSpeedScale.Value;
		player.Movement.Velocity = Vector3.ClampMagnitude(player.Movement.Velocity.Horizontal(), runSpeed) + player.Movement.Velocity.Vertical();
		player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
	}

	private void Light(StateVisitor<PHumanFallingState<T>> visitor)
	{
		Vector3 inputDirection = Singleton<CameraController>.Instance.CachedTransform.TransformDirection(player.Movement.inputMoveDirection).Horizontal();
		player.Movement.ForwardAtEnter = inputDirection;
		Quaternion to = Quaternion.LookRotation(inputDirection, Vector3.up);
		// Turns toward the input by up to AirRotationControl times 3000 degrees per second.
		player.CachedTransform.rotation = Quaternion.RotateTowards(player.CachedTransform.rotation, to, TimeManager.GlobalDeltaTime * player.Movement.AirRotationControl * 3000f);
		player.Movement.Velocity = player.ApplyGravity(player.Velocity);
		float runSpeed = player.Movement.MovementSpeed.Value * player.Movement.MovementRunSpeedScale.Value;
		player.Movement.Velocity = Vector3.ClampMagnitude(player.Movement.Velocity.Horizontal(), runSpeed) + player.Movement.Velocity.Vertical();
		player.GroundNormal = Vector3.zero;
		player.SurfaceNormal = Vector3.zero;
		player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
	}

	private void Full(StateVisitor<PHumanFallingState<T>> visitor)
	{
		// Only forward or sideways stick counts: input y is clamped to 0..1 before the
		// camera-relative flat direction is taken.
		Vector3 steerDirection = Singleton<CameraController>.Instance.CachedTransform.TransformDirection(new Vector3(player.Movement.inputRaw.x, 0f, Mathf.Clamp01(player.Movement.inputRaw.y))).Horizontal().normalized;
		float steerAngle = Vector3.Angle(player.Movement.ForwardAtEnter, steerDirection);
		// The steering angle from ForwardAtEnter is limited to the min/max bounds, and the sign of
		// the cross product's y picks which side it is applied on.
		steerAngle = Mathfx.ClampAngleSimple(Mathf.Abs(steerAngle), minAngle, maxAngle);
		float y = Vector3.Cross(player.Movement.ForwardAtEnter, steerDirection).y;
		steerDirection = Quaternion.AngleAxis(steerAngle, y * Vector3.up) * player.Movement.ForwardAtEnter;
		Quaternion to = Quaternion.LookRotation(steerDirection, Vector3.up);
		// The turn rate scales with absolute sideways input, so with no sideways stick the facing
		// does not change.
		player.CachedTransform.rotation = Quaternion.Slerp(player.CachedTransform.rotation, to, TimeManager.GlobalDeltaTime * player.Movement.AirRotationControl * Mathf.Abs(player.Movement.inputRaw.x));
		float runSpeed = player.Movement.MovementSpeed.Value * player.Movement.MovementRunSpeedScale.Value;
		Vector3 moveDirection = Singleton<CameraController>.Instance.CachedTransform.TransformDirection(player.Movement.inputMoveDirection).normalized.Horizontal();
		float forwardDot = Vector3.Dot(moveDirection, player.CachedTransform.forward);
		// Collapses the dot product to -1, 0 or 1: 0.3 gives 1, -0.7 gives -1, and only exactly 0
		// gives 0.
		int accelerationSign = Mathf.CeilToInt(Mathf.Abs(forwardDot)) * (int)Mathf.Sign(forwardDot);
		speed += accelerationSign * moveDirection.magnitude * TimeManager.GlobalDeltaTime * player.Movement.AirSpeedControl;
		// Speed is made absolute and held between 0.1 and run speed.
		speed = Mathf.Clamp(Mathf.Abs(speed), 0.1f, runSpeed);
		player.Movement.Velocity = player.CachedTransform.forward.Horizontal() * speed + player.Movement.Velocity.Vertical();
		player.Movement.Velocity = player.ApplyGravity(player.Velocity);
		player.GroundNormal = Vector3.zero;
		player.SurfaceNormal = Vector3.zero;
		player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
		player.LanternWrapper.CheckForWall();
	}

	private bool GetLandingPoint(Vector3 from, Vector3 velocity, float maxLength, float mass)
	{
		// With no elapsed frame time it reports no landing point without stepping.
		if (Time.deltaTime <= 0f)
		{
			return false;
		}
		float travelled = 0f;
		// Steps the arc one frame at a time: it ray-tests that segment, advances, adds 9.81 times
		// mass of downward speed per second, and counts distance until maxLength. With mass 1 and
		// a 0.02 s frame, each step adds about 0.196 downward.
		while (travelled < maxLength)
		{
			if (Physics.Raycast(from, velocity, velocity.magnitude * TimeManager.GlobalDeltaTime))
			{
				return true;
			}
			from += velocity * TimeManager.GlobalDeltaTime;
			velocity += Vector3.down * 9.81f * mass * TimeManager.GlobalDeltaTime;
			travelled += velocity.magnitude * TimeManager.GlobalDeltaTime;
		}
		return false;
	}
}
