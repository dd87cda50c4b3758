/*
 * SmoothDamps the camera each LateUpdate to a point offset from the target along the target's own
 * axes, logs that offset, and optionally looks at the target.
 */
using WelviDex.Extensions;
using UnityEngine;

public class OffsetCamera : MonoBehaviour
{
	public GameObject followTarget;
	private Vector3 desiredPosition;
	public Vector3 offset = Vector3.zero;
	public bool lookAtTarget = true;
	public float smoothTime = 1f;

	private Vector3 velocity = Vector3.zero;


	// Use this for initialization
	void Start()
	{

	}

	void LateUpdate()
	{
		if (followTarget != null)
		{
			Follow();
		}
	}

	void Follow()
	{
		// E.g. offset (0, 2, -5) puts the camera 2 units above and 5 behind the target, turning
		// with it.
		var desiredObjectOffset = followTarget.transform.right * offset.x + followTarget.transform.up * offset.y + followTarget.transform.forward * offset.z;
		WelviDex.Logger.Logger.Log(desiredObjectOffset.ToString());
		transform.position = Vector3.SmoothDamp(this.transform.position, followTarget.transform.position + desiredObjectOffset, ref velocity, smoothTime);

		if (lookAtTarget)
		{
			transform.LookAt(followTarget.transform.position);
		}
	}
}
