/*
 * Decides each frame which registered IFrustumBound objects lie inside a slightly widened copy of
 * this camera's view. Awake adds a hidden child camera with a padded field of view that is used
 * only to compute frustum planes. Update recomputes those planes when the transform is flagged as
 * changed. It then calls Activate or Inactivate on each registered bound. Register must come after
 * Awake, which creates the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates an invisible camera around this camera to perform frustum checks on.
/// </summary>
[RequireComponent(typeof(Camera))]
public class FrustumBoundsCuller : MonoBehaviour {
	[SerializeField]
	[Range(0, 1)]
	float fovPadding;

	/// <summary>
	/// The new keyword hides the inherited Component.camera; this field holds the hidden bounds
	/// camera, not the one on this object.
	/// </summary>
	new Camera camera;
	Plane[] planes;
	Transform cachedTransform;

	List<IFrustumBound> bounds;

	void Awake() {
		camera = CreateBoundsCamera(GetComponent<Camera>());
		cachedTransform = transform;
		bounds = new List<IFrustumBound>();
	}

	Camera CreateBoundsCamera(Camera parent) {
		GameObject container = new GameObject("BoundsCamera");
		container.transform.parent = parent.transform;
		container.transform.localPosition = Vector3.zero;
		container.transform.localRotation = Quaternion.identity;

		Camera boundsCam = container.AddComponent<Camera>();
		boundsCam.clearFlags = CameraClearFlags.Nothing;
		// With an empty culling mask, no clearing and the camera disabled, it never draws and only
		// supplies planes.
		boundsCam.cullingMask = 0;
		boundsCam.useOcclusionCulling = false;
		// For example, a 60° parent with padding 0.25 gives 75°.
		boundsCam.fieldOfView = parent.fieldOfView * (1 + fovPadding);
		boundsCam.nearClipPlane = parent.nearClipPlane;
		boundsCam.farClipPlane = parent.farClipPlane;

		boundsCam.enabled = false;

		return boundsCam;
	}

	public void Register(IFrustumBound bound) {
		bounds.Add(bound);
	}

	void Update() {
		// Calculate frustum planes if necessary.
		if (cachedTransform.hasChanged) {
			planes = GeometryUtility.CalculateFrustumPlanes(camera);
		}

		for (int i = 0; i < bounds.Count; i++) {
			IFrustumBound bound = bounds[i];
			if (IsInFrustum(bound.Bounds)) {
				bound.Activate();
			}
			else {
				bound.Inactivate();
			}
		}
	}

	public bool IsInFrustum(Bounds bounds) {
		// True when the box is inside the planes or crosses any of them.
		bool result = GeometryUtility.TestPlanesAABB(planes, bounds);
		return result;
	}
}
