/*
 * Holds the read-only raycast mask and minimum distance that camera geometry checks use.
 */
using UnityEngine;

[System.Serializable]
public class GeometryAvoidanceSettings {

	[SerializeField]
	private LayerMask raycastMask = ~(1 << 2);

	[SerializeField]
	private float minimumDistance = 1f;

	public LayerMask RaycastMask
	{
		get { return this.raycastMask; }
	}

	public float MinimumDistance
	{
		get { return this.minimumDistance; }
	}

}
