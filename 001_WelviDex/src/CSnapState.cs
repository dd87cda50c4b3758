/*
 * Turns the camera anchor to the look-at target's heading over half a second while keeping the
 * current pitch, then hands control back to the previous state. Without a target transform it
 * returns on the first Act.
 */
using UnityEngine;

public class CSnapState<T> : StateTemplate<T>
{
	private readonly CameraController controller;

	private float enterTime;
	private Quaternion wantedRotation;
	private bool canSnap;
	private float transitionTime = 0.5f;

	public CSnapState(T data) : base(data)
	{
		controller = GetData<CameraController>();
	}

	public override void Enter(StateVisitor<T> visitor, string[] args)
	{
		enterTime = Time.time;
		canSnap = controller.LookAtTarget.Transform != null;
		if (!canSnap)
		{
			return;
		}

		wantedRotation = GetWantedRotation();
		enterTime = Time.time;
	}

	public override void Act(StateVisitor<T> visitor)
	{
		if (!canSnap)
		{
			visitor.ChangeState(visitor.LastStateName);
			return;
		}

		controller.Anchor.Position = controller.LookAtTarget.GetPoint();
		Quaternion startRotation = controller.Anchor.Rotation;
		float time = Time.time - enterTime;
		// Slerp starts each frame from the anchor's already-turned rotation, so the turn eases
		// out; perc is clamped, so from 0.5 s on it is exactly 1 and the state exits. E.g. 0.25 s
		// in, perc is 0.5.
		float perc = Mathf.Clamp01(time / transitionTime);
		controller.Anchor.Rotation = Quaternion.Slerp(startRotation, wantedRotation, perc);
		controller.RelAnchor.LocalPosition = controller.Offset;

		controller.Position = controller.AvoidGeometry(controller.Anchor.Position, controller.RelAnchor.Position);
		controller.LookAt(controller.Anchor);

		if (perc == 1f)
		{
			visitor.ChangeState(visitor.LastStateName);
		}
	}

	private Quaternion GetWantedRotation()
	{
		Vector3 wantedRotation = controller.LookAtTarget.Transform.rotation.eulerAngles;
		Vector3 currentRotation = controller.Anchor.Rotation.eulerAngles;
		return Quaternion.Euler(new Vector3(currentRotation.x, wantedRotation.y, wantedRotation.z));
	}
}
