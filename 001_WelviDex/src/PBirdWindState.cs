/*
 * Carries a flying player along a wind current. Enter records the current direction and speed and
 * sets a speed ceiling equal to that speed plus the wind boost. Act then turns the player toward
 * the wind each frame, changes speed by how well forward lines up with the wind, and moves the
 * controller.
 */
using UnityEngine;

public class PBirdWindState<T> : StateTemplate<T>
{
	private readonly Player player;
	private Vector3 currentDir;
	private Vector3 velocityAdd;
	private float currentSpeed;
	private float wantedSpeed;

	public PBirdWindState(T data)
		: base(data)
	{
		player = GetData<Player>();
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		currentDir = player.Velocity.normalized;
		currentSpeed = player.Velocity.magnitude;
		velocityAdd = player.Flying.WindDir * player.Flying.WindVelocityAdd;
		wantedSpeed = currentSpeed + velocityAdd.magnitude;
	}

	public bool GuardFlying()
	{
		// True once the player is out of the wind or the wind has no direction.
		return !player.Flying.IsInWind || player.Flying.WindDir == Vector3.zero;
	}

	public bool GuardFalling()
	{
		return player.TransformAbility.Value && player.ChangeStateAllowed;
	}

	public override void Act(StateVisitor<T> visitor)
	{
		if (player.Flying.WindDir != Vector3.zero)
		{
			player.CachedTransform.rotation = Quaternion.Lerp(player.CachedTransform.rotation, Quaternion.LookRotation(player.Flying.WindDir * player.Flying.WindRotationalForce) * Quaternion.Euler(player.StepFlight()), TimeManager.GlobalDeltaTime);
		}
		currentDir = player.CachedTransform.forward;
		float magnitude = player.Velocity.magnitude;
		float windAlignment = Vector3.Dot(currentDir, player.Flying.WindDir);
		// Facing against the wind gives a negative dot product, so speed drops; facing with it
		// raises speed.
		magnitude += windAlignment * velocityAdd.magnitude * TimeManager.GlobalDeltaTime;
		// Clamping with the value itself as the minimum leaves only the ceiling: speed 12 with
		// wantedSpeed 10 becomes 10, and speed 8 stays 8.
		player.Movement.Velocity = player.CachedTransform.forward * Mathf.Clamp(magnitude, magnitude, wantedSpeed);
		player.Controller.Move(player.Movement.Velocity * TimeManager.GlobalDeltaTime);
	}
}
