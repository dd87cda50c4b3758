/*
 * Runs the ground camera: each Act turns look input into pitch and yaw on the controller's anchor,
 * damps the anchor toward the look-at point, and places the camera between anchor and relative
 * anchor with geometry avoidance. Enter starts short fades of field of view and leftover roll and
 * subscribes to the controller's position-set event so a teleport moves the damped anchor at once;
 * Exit unsubscribes.
 */
using System.Collections;
using UnityEngine;

public class CGroundedState<T> : StateTemplate<T>
{
	private readonly CameraController controller;

	private Vector3 anchorPoint;

	private Coroutine resetZTiltRoutine;
	private Coroutine fadeFovRoutine;

	public CGroundedState(T data) : base(data)
	{
		controller = GetData<CameraController>();
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		// The fade only starts when the value differs, and an earlier fade is stopped first so two
		// never fight over fieldOfView.
		if (controller.Camera.fieldOfView != controller.GroundSettings.FOV)
		{
			if (fadeFovRoutine != null)
			{
				controller.StopCoroutine(fadeFovRoutine);
			}
			fadeFovRoutine = controller.StartCoroutine(FadeFOV(controller.Camera.fieldOfView, controller.GroundSettings.FOV, 0.5f));
		}
		// Paired with the removal in Exit; without it the damped anchor would glide from the old
		// spot after the controller is placed elsewhere.
		controller.OnSetPosition += OnControllerSetPosition;
		anchorPoint = controller.LookAtTarget.GetPoint();

		if (controller.ZTilt != 0f)
		{
			if (resetZTiltRoutine != null)
			{
				controller.StopCoroutine(resetZTiltRoutine);
			}
			resetZTiltRoutine = controller.StartCoroutine(ResetZTilt(0.25f));
		}
		controller.RaiseOnBirdCameraStateChanged(CameraController.BirdCameraState.None);
	}

	public override void Exit(StateVisitor<T> visitor)
	{
		controller.OnSetPosition -= OnControllerSetPosition;

		if (fadeFovRoutine != null)
		{
			controller.StopCoroutine(fadeFovRoutine);
		}
	}

	private void OnControllerSetPosition(Vector3 position, Quaternion rotation)
	{
		anchorPoint = position;
	}

	public override void Act(StateVisitor<T> visitor)
	{
		Vector3 deltaRotation = controller.GetInputAsEuler();
		deltaRotation.x *= controller.GroundSettings.VerticalMultiplier.Value;
		deltaRotation.y *= controller.GroundSettings.HorizontalMultiplier.Value;

		UpdateCameraAnchor(deltaRotation);
		
		controller.Position = controller.AvoidGeometry(controller.Anchor.Position, controller.RelAnchor.Position);
		controller.LookAt(controller.Anchor.Position, controller.Anchor.Up);
	}
		
	private void UpdateCameraAnchor(Vector3 deltaRotation)
	{
		deltaRotation *= Time.smoothDeltaTime;

		// Calculate
		Vector3 point = controller.LookAtTarget.GetPoint();
		anchorPoint = Vector3x.Damp(anchorPoint, point, controller.GroundSettings.AnchorDampening, Time.smoothDeltaTime);
		controller.Anchor.Position = anchorPoint;
		// Pitch is limited to -60..60 degrees, yaw wraps freely and roll is always zero.
		Quaternion pitch = Quaternion.AngleAxis(Mathfx.ClampAngle(controller.Anchor.Rotation.eulerAngles.x + deltaRotation.x, -60, 60), Vector3.right);
		Quaternion yaw = Quaternion.AngleAxis(controller.Anchor.Rotation.eulerAngles.y + deltaRotation.y, Vector3.up);
		Quaternion roll = Quaternion.AngleAxis(0f, Vector3.forward);

		controller.Anchor.Rotation = yaw * pitch * roll;
		controller.RelAnchor.LocalPosition = controller.Offset;
	}

	private IEnumerator FadeFOV(float start, float end, float time)
	{
		float enterTime = Time.time;
		float percentage = 0;

		while (percentage < 1f)
		{
			float timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / time;

			// SmoothStep clamps its t, so the last frame lands on the end value; NaN results are
			// skipped rather than written.
			float newFov = Mathf.SmoothStep(start, end, percentage);
			if (!float.IsNaN(newFov))
			{
				controller.Camera.fieldOfView = newFov;
			}

			yield return 0;
		}
	}

	private IEnumerator ResetZTilt(float time)
	{
		float enterTime = Time.time;
		float percentage = 0;
		// Starts from the camera's actual roll; LerpAngle takes the short way, so 350 returns
		// through 360.
		float start = controller.Rotation.eulerAngles.z;

		while (percentage < 1f)
		{
			float timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / time;
			controller.ZTilt = Mathf.LerpAngle(start, 0, Mathf.SmoothStep(0, 1, percentage));

			yield return 0;
		}
	}
}
