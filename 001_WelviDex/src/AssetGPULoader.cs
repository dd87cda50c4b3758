/*
 * Every frame, moves the skinned mesh's local bounds to a one-unit box five units in front of the
 * main camera, keeping those bounds inside the camera's view.
 */
using UnityEngine;

public class AssetGPULoader :UnityEngine.MonoBehaviour
{
	private SkinnedMeshRenderer renderer;
	private void Awake()
	{
		this.renderer = GetComponent<SkinnedMeshRenderer>();
	}

	private void Update()
	{
        this.renderer.localBounds = new Bounds(this.transform.InverseTransformPoint(Camera.main.transform.position + Camera.main.transform.forward * 5f), Vector3.one);
	}
}
