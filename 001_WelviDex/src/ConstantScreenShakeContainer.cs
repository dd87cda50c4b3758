using UnityEngine;

public class ConstantScreenShakeContainer : MonoBehaviour
{
	private ConstantScreenshake screenShake;
	[SerializeField]
	private float intensity = 1f;

	void Awake()
	{
		// An instance exists from the start; StartScreenshake ends it and replaces it with a
		// fresh one each time it is called.
		screenShake = new ConstantScreenshake(intensity);
	}

	public void StartScreenshake()
	{
		screenShake.End();
		screenShake = new ConstantScreenshake(intensity);
		Singleton<CameraController>.Instance.Screenshake(screenShake);
	}

	public void StopScreenshake()
	{
		screenShake.End();
	}
}
