/*
 * On start, sets the camera controller's far clip distance to farClip, 1500 by default.
 */
using UnityEngine;

public class SetCameraFarClip : MonoBehaviour
{
	[SerializeField]
	private float farClip = 1500f;

	void Start()
	{
		Singleton<CameraController>.Instance.SetFarClipDistance(farClip);
	}
}
