/*
 * Draws an editor gizmo line in lineColor from this object to target, but only when a target is
 * set.
 */
using UnityEngine;

public class gizmoLineRenderer : MonoBehaviour {
	
	public Color lineColor;
	public Transform target;

	private void OnDrawGizmos()
	{
		if (target != null)
		{
			Gizmos.color = lineColor;
			Gizmos.DrawLine(this.transform.position, target.position);
		}
	}
}
