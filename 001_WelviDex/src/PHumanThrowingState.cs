/*
 * Runs the human rock-throw as a state. While the throw button is held, Act adds movement input to
 * a local aim offset. When the button is released, Reason returns to "Grounded", and Exit turns
 * the throwing direction, strength and offset into world space and spawns a pooled rock with that
 * velocity. It also includes helpers that draw or clear a predicted arc with the player's
 * LineRenderer.
 */
using InControl;
using UnityEngine;

public class PHumanThrowingState<T> : FSMPBaseState<T> where T : Player
{
	private Player player;
	/// <summary>
	/// Local-space offset that Exit adds to the throw velocity after turning it into world space.
	/// </summary>
	private Vector3 throwOffset = Vector3.zero;

	public PHumanThrowingState(string name, T holder, FSMManager<T> stateManager) : base(name, holder, stateManager)
	{

	}

	public override void Enter()
	{
		// The player is cached here rather than in the constructor, so every other member depends
		// on Enter having run first.
		player = ((Player)GetHolder());
		player.HumanFormSet.AnimatorReference.SetBool("isJumping", false);
		player.Grounded = true;
		player.controllerTargetHeight = 1.6f;
		player.Controller.center = Vector3.zero;
		throwOffset = Vector3.zero;
	}

	public override void Exit()
	{
		Vector3 velocity = player.CachedTransform.TransformDirection(player.Throwing.VelocityDirection.normalized) * player.Throwing.ThrowingStrength + player.CachedTransform.TransformDirection(throwOffset);
		Throw(velocity);
	}

	public override string Reason()
	{
		InputDevice device = InputManager.ActiveDevice;
		if (device.Action2.WasReleased)
			return "Grounded";
		return Name;
	}

	public override void Act()
	{
		InputDevice device = InputManager.ActiveDevice;
		throwOffset.x += player.Movement.inputRaw.x * TimeManager.GlobalDeltaTime * 10;
		throwOffset.z += player.Movement.inputRaw.y * TimeManager.GlobalDeltaTime * 10;
		// Each axis grows by up to 10 units per second of full input. The whole vector is capped
		// at length 10.
		throwOffset = Vector3.ClampMagnitude(throwOffset, 10);
	}

	public override void FixedAct()
	{
	}

	public void UpdateTrajectory(Vector3 initialPosition, Vector3 initialVelocity, Vector3 gravity)
	{
		int resolution = 40; // how many lines are drawn?
		// Each step covers about one unit of travel at the initial speed, so a speed of 20 gives
		// steps of 0.05 s.
		float timeDelta = 1.0f / initialVelocity.magnitude; // rough estimate. 
		
		LineRenderer lineRenderer = player.GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount(resolution);

		Vector3 position = initialPosition;
		Vector3 velocity = initialVelocity;
		for (int i = 0; i < resolution; ++i) {
			lineRenderer.SetPosition(i, position);
			// Integrates constant gravity per step: x += v·dt + ½·g·dt², then v += g·dt.
			position += velocity * timeDelta + 0.5f * gravity * timeDelta * timeDelta;
			velocity += gravity * timeDelta;
		}
	}

	public void ClearTrajectory()
	{
		LineRenderer lineRenderer = player.GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount(0);
	}

	public void Throw(Vector3 velocity)
	{
		GameObject spawnedRock = Singleton<ObjectPool>.Instance.GetObjectForType("throwableRock", false);
		spawnedRock.transform.position = player.CachedTransform.position;
		spawnedRock.GetComponent<Rigidbody>().velocity = velocity;
		// The angular velocity is set to the same vector as the linear velocity.
		spawnedRock.GetComponent<Rigidbody>().angularVelocity = velocity;
	}
}
