/*
 * A point object tracks the player with a child at initialOffset; each LateUpdate the camera lerps
 * toward that child, then looks at the player.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
	public GameObject player;

	GameObject cameraPoint;

	GameObject cameraFollower;

	public Vector3 initialOffset = Vector3.zero;

	public float dampening = 1f;

	// Use this for initialization
	void Start()
	{
		SetupFollower();
	}

	// Update is called once per frame
	void Update()
	{

	}

	void LateUpdate()
	{
		if (player != null)
		{
			UpdateFollower();
			UpdateCamera();

			transform.LookAt(player.transform.position);
		}
	}

	void UpdateCamera()
	{
		// Moves deltaTime*dampening of the gap each frame: at 0.02 s and dampening 1, 2 percent.
		transform.position = Vector3.Lerp(transform.position, cameraFollower.transform.position, TimeManager.GlobalDeltaTime * dampening);
	}

	private void SetupFollower()
	{
		// The point is never rotated here, so initialOffset acts as a world-space offset from the
		// player.
		cameraPoint = new GameObject("camPoint");
		cameraFollower = new GameObject("Camera Follower");
		cameraFollower.transform.parent = cameraPoint.transform;
		cameraFollower.transform.localPosition = initialOffset;

		if (player != null)
		{
			cameraPoint.transform.position = player.transform.position;
		}
	}

	private void UpdateFollower()
	{
		cameraPoint.transform.position = player.transform.position;
	}
}
