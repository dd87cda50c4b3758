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
}
