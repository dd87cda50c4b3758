/*
 * On start, applies fogSetting as the override on the camera controller's TextureMappedFog, if
 * that component exists.
 */
using UnityEngine;

public class SetTextureMappedFog : MonoBehaviour
{
	[SerializeField]
	private TextureMappedFogSetting fogSetting;

	void Start()
	{
		OverwriteCameraSettings();
	}

	private void OverwriteCameraSettings()
	{
		Camera camera = Singleton<CameraController>.Instance.Camera;

		var fogScript = camera.GetComponent<TextureMappedFog>();
		if (fogScript != null)
		{
			fogScript.SetOverride(fogSetting);
		}
	}
}
