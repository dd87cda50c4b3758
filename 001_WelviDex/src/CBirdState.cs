/*
 * Drives the camera through two sub-modes chosen by Act each frame. Follow trails the look-at
 * point using yaw and tilt and damps the camera position. FreeLook orbits the point from look
 * input and returns to Follow on Reset or after a pause in input. Fades of tilt, orbit distance
 * and anchor offset run as coroutines on the controller, and both modes ease the field of view
 * toward a target set by the player's speed.
 */
using System.Collections;
using System.Collections.Generic;
using WelviDex.Extensions;
using UnityEngine;
using Quaternion = UnityEngine.Quaternion;
using Vector3 = UnityEngine.Vector3;

public class CBirdState<T> : StateTemplate<T>
{
	/// <summary>
	/// Taken from the state data; it is the MonoBehaviour that runs every coroutine here and owns
	/// the anchors, settings and camera.
	/// </summary>
	private readonly CameraController controller;
	private CameraController.BirdCameraState currentState = CameraController.BirdCameraState.Follow;

	private CameraActionSet actionSet;
	private float lastChangeToFollow;
	private Coroutine resetZTargetRoutine;
	private Coroutine freelookDistanceRoutine;
	private Coroutine anchorFadeRoutine;

	private Vector3 cameraAnchorOffset;
	/// <summary>
	/// relCamAnchorPos is the damped camera target carried between Follow frames, so Enter and each
	/// switch to Follow must seed it.
	/// </summary>
	private Vector3 anchorPos;
	private Vector3 relCamAnchorPos;
	/// <summary>
	/// Free-look orbit: yaw relative to the target's flat heading and pitch clamped to ±45 degrees,
	/// seeded by ChangeState and advanced by StoreInput.
	/// </summary>
	private Quaternion horizontalRotation;
	private Quaternion verticalRotation;
	private float lastInput;

	private float fovTarget;
	/// <summary>
	/// Parent and child pair used only in FreeLook: the parent holds point and orbit rotation, the
	/// child the camera offset.
	/// </summary>
	private CameraAnchor freeLookAnchor;
	private CameraAnchor freeLookRelativeAnchor;
	private float freelookRelativeDistance;

	public CBirdState(T data) : base(data)
	{
		controller = GetData<CameraController>();
		actionSet = ActionSets.GetSet<CameraActionSet>();
		controller.Freelook = new Ability<Vector3>(() => controller.GetInputAsEuler());

		freeLookAnchor = new CameraAnchor();
		freeLookRelativeAnchor = new CameraAnchor {Parent = freeLookAnchor};
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		ResetRoutines();

		controller.ZTilt = 0f;
		anchorPos = controller.Anchor.Position;
		cameraAnchorOffset = controller.Anchor.Position - controller.LookAtTarget.GetPoint();
		// The anchor's offset from the look-at point is faded to zero over one second on a
		// smoothstep curve.
		anchorFadeRoutine = StartExplicitRoutine(controller, anchorFadeRoutine, FadeAnchorOffset(1));
		relCamAnchorPos = controller.RelAnchor.Position;

		// Set directly rather than through ChangeState, so entering raises no state-changed event.
		currentState = CameraController.BirdCameraState.Follow;
	}

	public override void Exit(StateVisitor<T> visitor)
	{
		ResetRoutines();

		controller.RelAnchor.Position = controller.CachedTransform.position;
		controller.Anchor.Position = controller.LookAtTarget.GetPoint();
		controller.Anchor.Rotation = Quaternion.Euler(new Vector3(controller.Rotation.eulerAngles.x, controller.Rotation.eulerAngles.y, 0f));
		controller.SetOffsetLength(Vector3.Distance(controller.Anchor.Position, controller.CachedTransform.position), 0f);
		controller.SetOffsetLength(controller.GroundSettings.OffsetLength, controller.GroundSettings.OffsetReturnTime);
	}

	public override void Act(StateVisitor<T> visitor)
	{
		if (controller.AirSettings.ZTilt.Value)
		{
			controller.ZTilt = GetZTilt();
		}

		if (currentState == CameraController.BirdCameraState.Follow)
		{
			Follow();
		}
		else if (currentState == CameraController.BirdCameraState.FreeLook)
		{
			FreeLook();
		}
	}

	private void Follow()
	{
		// Calculate
		controller.Anchor.Position = controller.LookAtTarget.GetPoint();
		anchorPos = controller.Anchor.Position;
		// Only the camera's yaw is kept; pitch is dropped and roll comes from ZTilt.
		Quaternion yaw = Quaternion.AngleAxis(controller.Rotation.eulerAngles.y, Vector3.up);
		Quaternion roll = Quaternion.AngleAxis(controller.ZTilt, Vector3.forward);

		controller.Anchor.Rotation = yaw * roll;
		controller.RelAnchor.LocalPosition = controller.Offset;
		// Damped toward where the relative anchor now is, so the camera lags the target instead of
		// snapping.
		relCamAnchorPos = GetRelativeAnchorPos(relCamAnchorPos, controller.RelAnchor.Position);

		// Apply
		controller.Position = controller.AvoidGeometry(anchorPos, relCamAnchorPos);
		controller.LookAt(anchorPos, controller.Anchor.Up);
		AdaptFOV();

		// Event
		if (controller.Freelook.Value != Vector3.zero && !actionSet.Reset.IsPressed)
		{
			// Held Reset blocks the switch, so the camera stays in Follow while resetting.
			ChangeState(CameraController.BirdCameraState.FreeLook);
		}
	}

	private void FreeLook()
	{
		StoreInput();

		// Calculate
		anchorPos = controller.LookAtTarget.GetPoint();
		freeLookAnchor.Position = anchorPos;
		freeLookAnchor.Rotation = GetTotalRotation();
		// E.g. Offset (0,3,-4) normalizes to (0,0.6,-0.8); at distance 10 the child sits at
		// (0,6,-8) under the orbit rotation.
		freeLookRelativeAnchor.LocalPosition = controller.Offset.normalized*freelookRelativeDistance;

		// Apply
		controller.Position = controller.AvoidGeometry(freeLookAnchor.Position, freeLookRelativeAnchor.Position);
		controller.LookAt(freeLookAnchor.Position, freeLookAnchor.Up);
		AdaptFOV();

		// Events
		if (ShouldReset())
		{
			ChangeState(CameraController.BirdCameraState.Follow);
		}
	}

	private bool ShouldReset()
	{
		// E.g. with a 2 s delay and last input at 10 s, the camera returns to Follow after 12 s.
		return (controller.ActionSet.Reset.WasPressed || Time.time > lastInput + controller.AirSettings.FreeLookReturnDelay);
	}

	private Vector3 GetRelativeAnchorPos(Vector3 currentPos, Vector3 wantedPos)
	{
		// Horizontal and vertical parts are damped separately, each with its own air dampening,
		// then added back together.
		Vector3 horizontalPosition = currentPos.Horizontal();
		Vector3 verticalPosition = currentPos.Vertical();

		horizontalPosition = Vector3x.Damp(horizontalPosition, wantedPos.Horizontal(), controller.AirSettings.HorizontalDampening, TimeManager.GlobalDeltaTime);
		verticalPosition = Vector3x.Damp(verticalPosition, wantedPos.Vertical(), controller.AirSettings.VerticalDampening, TimeManager.GlobalDeltaTime);

		return verticalPosition + horizontalPosition;
	}

	private void ChangeState(CameraController.BirdCameraState newState)
	{
		if (newState == currentState)
		{
			return;
		}

		if (newState == CameraController.BirdCameraState.Follow)
		{
			// Brings the child up to date, then copies the free-look anchor and camera spot into
			// Follow's state so damping resumes from the current view.
			freeLookRelativeAnchor.LocalPosition = controller.Offset.normalized * freelookRelativeDistance;

			controller.Anchor.Position = freeLookAnchor.Position;
			anchorPos = freeLookAnchor.Position;
			relCamAnchorPos = freeLookRelativeAnchor.Position;

			lastChangeToFollow = TimeManager.GlobalTime;
		}

		if (newState == CameraController.BirdCameraState.FreeLook)
		{
			Vector3 eulerRotation = controller.Rotation.eulerAngles;
			// The camera's pitch and yaw are expressed relative to the target's flat heading and
			// split into yaw and pitch, so GetTotalRotation first reproduces the current view.
			Quaternion difference = Quaternionx.Difference(Quaternion.Euler(eulerRotation.x, eulerRotation.y, 0), GetHorizontalForward());
			Vector3 diffEulerRotation = difference.eulerAngles;

			horizontalRotation = Quaternion.Euler(0, diffEulerRotation.y, 0);
			verticalRotation = Quaternion.Euler(diffEulerRotation.x, 0, 0);

			// The orbit starts at the present anchor-to-camera distance and fades to
			// FreeLookDistance over its fade time.
			freelookRelativeDistance = Vector3.Distance(controller.Anchor.Position, relCamAnchorPos);
			freelookDistanceRoutine = StartExplicitRoutine(controller, freelookDistanceRoutine, FadeFreelookDistance(freelookRelativeDistance, controller.AirSettings.FreeLookDistance, controller.AirSettings.FreeLookDistanceFadeTime));
			freeLookRelativeAnchor.Position = relCamAnchorPos;

			resetZTargetRoutine = StartExplicitRoutine(controller, resetZTargetRoutine, FadeZTarget(0f, 1f));

			lastInput = Time.time;
		}


		currentState = newState;
		controller.RaiseOnBirdCameraStateChanged(currentState);
	}

	private void ResetRoutines()
	{
		if (freelookDistanceRoutine != null)
		{
			controller.StopCoroutine(freelookDistanceRoutine);
		}

		if (anchorFadeRoutine != null)
		{
			controller.StopCoroutine(anchorFadeRoutine);
		}
	}

	private void StoreInput()
	{
		Vector3 freelookInput = controller.GetInputAsEuler();
		freelookInput.x *= controller.AirSettings.VerticalMultiplier.Value;
		freelookInput.y *= controller.AirSettings.HorizontalMultiplier.Value;

		if (freelookInput != Vector3.zero)
		{
			// While Reset is held, input is ignored and the return delay keeps running.
			if (actionSet.Reset.IsPressed)
			{
				return;
			}

			lastInput = Time.time;
			// Input is treated as degrees per second: 90 at 0.02 s turns 1.8 degrees.
			horizontalRotation = horizontalRotation*Quaternion.Euler(0, freelookInput.y*TimeManager.GlobalDeltaTime, 0);
			verticalRotation = ClampRotation(verticalRotation*Quaternion.Euler(freelookInput.x*TimeManager.GlobalDeltaTime, 0, 0), -45f, 45f);
		}
	}

	private IEnumerator FadeZTarget(float target, float time)
	{
		float enterTime = Time.time;
		float percentage = 0;
		float start = controller.ZTilt;

		while (percentage < 1f)
		{
			float timeSinceStart = Time.time - enterTime;
			// percentage may pass 1 on the last frame; Lerp clamps it, so the value ends exactly
			// on target.
			percentage = timeSinceStart / time;
			controller.ZTilt = Mathf.Lerp(start, target, percentage);

			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator FadeFreelookDistance(float start, float end, float time)
	{
		float enterTime = Time.time;
		float percentage = 0;

		while (percentage < 1f)
		{
			float timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / time;
			freelookRelativeDistance = Mathf.Lerp(start, end, percentage);

			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator FadeAnchorOffset(float time)
	{
		float enterTime = Time.time;
		float percentage = 0;
		Vector3 start = cameraAnchorOffset;

		while (percentage < 1f)
		{
			float timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / time;

			cameraAnchorOffset = Vector3.Lerp(start, Vector3.zero, Mathf.SmoothStep(0f, 1f, percentage));

			yield return new WaitForEndOfFrame();
		}
	}

	private Quaternion GetTotalRotation()
	{
		// Yaw offset, then the flat heading, then pitch in that frame, then roll about the view
		// axis.
		return (horizontalRotation*GetHorizontalForward()*verticalRotation)*Quaternion.AngleAxis(controller.ZTilt, Vector3.forward);
	}

	private Quaternion ClampRotation(Quaternion rotation, float min, float max)
	{
		Vector3 eulerRotation = rotation.eulerAngles;
		eulerRotation.x = Mathfx.ClampAngle(eulerRotation.x, min, max);
		return Quaternion.Euler(eulerRotation);
	}

	private Quaternion GetHorizontalForward()
	{
		Quaternion originalRotation = controller.LookAtTarget.Transform.rotation;
		Vector3 originalEuler = originalRotation.eulerAngles;
		originalEuler.x = 0;
		originalEuler.z = 0;
		return Quaternion.Euler(originalEuler);
	}

	private void AdaptFOV()
	{
		float minSpeed = 45f;
		float maxSpeed = minSpeed + 25f;
		// E.g. speed 57.5 gives (57.5-45)/25 = 0.5, a FOV target halfway between MinFOV and
		// MaxFOV; 45 or less gives MinFOV, 70 or more MaxFOV.
		float currentValue = Mathf.Clamp(Player.Instance.Velocity.magnitude - minSpeed, 0, maxSpeed - minSpeed);
		float fovPercentage = currentValue / (maxSpeed-minSpeed);
		fovTarget = Mathf.Lerp(controller.AirSettings.MinFOV, controller.AirSettings.MaxFOV, fovPercentage);
		float newFOV = Mathf.Lerp(controller.Camera.fieldOfView, fovTarget, TimeManager.GlobalDeltaTime);

		if (!float.IsNaN(newFOV))
		{ 
			controller.Camera.fieldOfView = newFOV;
		}
	}

	private float GetZTilt()
	{
		// Vector3.Angle gives 0 to 180 degrees, so the clamp caps it at TiltStrength and the cross
		// product picks the side; e.g. strength 15, angle 30, negative cross y gives -15.
		float turnAngle = Vector3.Angle(Player.Instance.CachedTransform.forward.Horizontal(), controller.CachedTransform.forward.Horizontal());
		float targetAngle = Mathf.Clamp(turnAngle, -1 * controller.AirSettings.TiltStrength, 1 * controller.AirSettings.TiltStrength);
		if (Vector3.Cross(Player.Instance.CachedTransform.forward.Horizontal(), controller.CachedTransform.forward.Horizontal()).y < 0)
		{
			targetAngle *= -1;
		}

		return Mathf.LerpAngle(controller.ZTilt, targetAngle, TimeManager.GlobalDeltaTime * controller.AirSettings.TiltSpeed);
	}

	private Coroutine StartExplicitRoutine(MonoBehaviour runner, Coroutine current, IEnumerator routine)
	{
		// Stops the previous run so only one coroutine per handle is live; callers store the
		// returned handle.
		if (current != null)
		{
			runner.StopCoroutine(current);
		}

		return runner.StartCoroutine(routine);
	}
}
