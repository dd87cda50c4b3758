/*
 * Keeps the camera loosely near a target: it holds still between the two thresholds, heads for the
 * target when too far, backs away when too near, and SmoothDamps there each LateUpdate.
 */
using WelviDex.Extensions;
using UnityEngine;

public class LazyCamera : MonoBehaviour
{
	public GameObject followTarget;
	private Vector3 desiredPosition;
	public Vector3 offset = Vector3.zero;
	public bool lookAtTarget = true;
	public float farDistanceThreshold = 32f;
	public float closeDistanceThreshold = 4f;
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
		desiredPosition = transform.position;

		var distance = Vector3.Distance(transform.position, followTarget.transform.position);
		WelviDex.Logger.Logger.Log(distance.ToString());
		if (distance > farDistanceThreshold)
		{
			var desiredDirection = (followTarget.transform.position - transform.position);
			// Position plus unit direction times the full distance is the target itself, so e.g.
			// at 40 units (above 32) the camera heads for the target's spot plus offset.
			desiredPosition = transform.position + offset + desiredDirection.normalized * distance;
		}
		else if(distance < closeDistanceThreshold)
		{
			var desiredDirection = (transform.position - followTarget.transform.position);
			var oldY = transform.position.y;
			// Pushes away by the current distance, to 2*camera - target plus offset, with height
			// restored so offset.y has no effect here.
			desiredPosition = transform.position + offset + desiredDirection.normalized * distance;
			desiredPosition.y = oldY;
		}

		transform.position = Vector3.SmoothDamp(this.transform.position, desiredPosition, ref velocity, smoothTime);

		if(lookAtTarget)
		{
			transform.LookAt(followTarget.transform.position);
		}
	}
}
