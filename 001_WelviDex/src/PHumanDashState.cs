/*
 * Runs a timed human-form dash. Enter caches the player, resets the timer, marks the dash
 * unavailable, widens the camera FOV and plays the dash animation. Act moves the player along
 * forward at a speed shaped by the falloff curve and flags an early end when that speed drops
 * below what the stick asks for. Reason then picks Grounded or Falling, and Exit narrows the FOV
 * and blends the animation out.
 */
using WelviDex.Extensions;
using UnityEngine;

public class PHumanDashState<T> : FSMPBaseState<T> where T : Player
{
	private Player player;
	private bool earlyExit;
	private float timeAccum;

	public PHumanDashState(string name, T holder, FSMManager<T> stateManager)
		: base(name, holder, stateManager)
	{
	}

	public override void Enter()
	{
		// Cached here; Reason, Act and Exit read this field, so Enter must run first.
		player = (Player)GetHolder();
		timeAccum = 0f;
		earlyExit = false;
		player.Dashing.Available = false;
		Camera.main.FadeFOV(Camera.main.fieldOfView, Camera.main.fieldOfView + 10f, 0.15f);
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_INAIR, 1f, 0f);
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 0f, 1f, 0.25f);
		player.HumanFormSet.AnimatorReference.Play("Dash", Player.ANIMLAYER_HUMAN_FULLBODY);
	}

	public override void Exit()
	{
		Camera.main.FadeFOV(Camera.main.fieldOfView, Camera.main.fieldOfView - 10f, 0.15f);
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 1f, 0f, 0.5f);
		MecanimUtility.PlayAnimationWithDelay(player.HumanFormSet.AnimatorReference, "empty", Player.ANIMLAYER_HUMAN_FULLBODY, 0.5f);
	}

	public override string Reason()
	{
		if (timeAccum >= player.Dashing.Duration || earlyExit)
		{
			if (player.IsGrounded())
			{
				return "Grounded";
			}
			return "Falling";
		}
		return Name;
	}

	public override void Act()
	{
		timeAccum += Mathf.Clamp(TimeManager.GlobalDeltaTime, 0f, player.Dashing.Duration);
		// Normalised dash progress for the curve: with Duration 0.5 and 0.25 s elapsed, the curve
		// is evaluated at 0.5.
		float time = timeAccum * (1f / player.Dashing.Duration);
		float falloff = player.Dashing.VelocityFalloff.Evaluate(time);
		float dashSpeed = player.Dashing.Speed * falloff;
		player.Movement.Velocity = player.CachedTransform.forward * dashSpeed;
		player.Movement.Velocity = player.ApplyGravity(player.Movement.Velocity);
		float horizontalSpeed = player.Velocity.Horizontal().magnitude;
		float magnitude = player.Movement.inputRaw.magnitude;
		float walkSpeed = player.Movement.MovementWalkSpeedScale.ModifiedValue * player.Movement.MovementSpeed.Value;
		float runSpeed = player.Movement.MovementRunSpeedScale.ModifiedValue * player.Movement.MovementSpeed.Value;
		// A stick above 0.5 keeps horizontal speed at least run speed, and above 0.01 at least
		// walk speed, so the dash is never slower than plain movement would be.
		if (magnitude > 0.01f)
		{
			if (magnitude > 0.5f)
			{
				horizontalSpeed = Mathf.Max(horizontalSpeed, runSpeed);
			}
			else
			{
				horizontalSpeed = Mathf.Max(horizontalSpeed, walkSpeed);
			}
		}
		player.Movement.Velocity = player.Movement.Velocity.Vertical() + player.Movement.Velocity.Horizontal().normalized * horizontalSpeed;
		player.GroundNormal = Vector3.zero;
		player.SurfaceNormal = Vector3.zero;
		if (player.Movement.Velocity != Vector3.zero)
		{
			player.Movement.CollisionFlags = player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
		}
		// Ends the dash once its curve speed falls under the speed the input selects; for example,
		// run speed 6, stick 0.8 and dash speed 5 set earlyExit. A stick of exactly 0.5 matches
		// neither side.
		if ((magnitude > 0.5f && dashSpeed < runSpeed) || (magnitude < 0.5f && magnitude > 0.01f && dashSpeed < walkSpeed))
		{
			earlyExit = true;
		}
	}

	public override void FixedAct()
	{
	}
}
