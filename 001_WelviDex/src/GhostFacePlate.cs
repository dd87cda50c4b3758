/*
 * Scales this object uniformly by its distance from the main camera every frame, also in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GhostFacePlate : MonoBehaviour {
	void Update () {
		float distance = (Camera.main.transform.position - transform.position).magnitude;
		transform.localScale = new Vector3 (distance, distance, distance);
	}
}
