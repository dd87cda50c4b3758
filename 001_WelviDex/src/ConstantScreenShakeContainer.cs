using UnityEngine;

public class ConstantScreenShakeContainer : MonoBehaviour
{
	private ConstantScreenshake screenShake;
	[SerializeField]
	private float intensity = 1f;

	void Awake()
	{
		// One instance is reused, so starting again after StopScreenshake pushes a shake whose
		// intensity is already zero.
		screenShake = new ConstantScreenshake(intensity);
	}

	public void StartScreenshake()
	{
		Singleton<CameraController>.Instance.Screenshake(screenShake);
	}

	public void StopScreenshake()
	{
		screenShake.End();
	}
}
