/*
 * Each entry of a collider tagged exactly tagFilter starts a new decaying shake on the camera
 * controller.
 */
using UnityEngine;

public class ScreenShakeOnTrigger : MonoBehaviour
{
	[SerializeField]
	private string tagFilter;

	[SerializeField]
	private float intensity = 1f;

	[SerializeField]
	private float decayRate = 1f;

	[SerializeField]
	private float amount = 1f;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag != tagFilter)
		{
			return;
		}

		Singleton<CameraController>.Instance.Screenshake(new Screenshake(amount, intensity, decayRate));
	}
}
