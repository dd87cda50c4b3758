/*
 * On start, removes any fog override from the TextureMappedFog on the camera controller's camera,
 * doing nothing if either is missing.
 */
using UnityEngine;

public class ClearTextureMappedFog : MonoBehaviour
{
	private void Start()
	{
		ClearSettings();
	}

	private void ClearSettings()
	{
		Camera camera = Singleton<CameraController>.Instance.Camera;

		if (camera != null)
		{
			var fogScript = camera.GetComponent<TextureMappedFog>();
			if (fogScript != null)
			{
				fogScript.ClearOverride();
			}
		}
	}
}
