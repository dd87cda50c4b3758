using UnityEngine;

/// <summary>
/// Distance fog as an image effect on the main camera, drawn after the opaque geometry so that
/// alpha-sorted objects are fogged with the scene. Unlike the standard global fog it uses its own
/// colour instead of the render settings' fog colour.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class AlphaSortedGlobalFog : MonoBehaviour
{
	/// <summary>
	/// Distance from the camera where the fog starts.
	/// </summary>
	public float startDistance = 0f;

	public Color globalFogColor = Color.grey;

	public Shader fogShader;

	private Material fogMaterial;

	[ImageEffectOpaque]
	private void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Without a shader the image passes through unfogged.
		if (fogShader == null)
		{
			Graphics.Blit(source, destination);
			return;
		}
		if (fogMaterial == null)
		{
			fogMaterial = new Material(fogShader);
			fogMaterial.hideFlags = HideFlags.DontSave;
		}

		fogMaterial.SetColor("_FogColor", globalFogColor);
		fogMaterial.SetFloat("_StartDistance", Mathf.Max(startDistance, 0f));
		Graphics.Blit(source, destination, fogMaterial);
	}
}
