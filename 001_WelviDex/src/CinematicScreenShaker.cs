/*
 * Jitters the local position within a circle of radius intensity on the XY plane each frame, then
 * optionally faces focus in LateUpdate.
 */
using UnityEngine;

public class CinematicScreenShaker : MonoBehaviour
{
	public bool doFocusOnObject;
	public Transform focus;
	public float intensity = 1;

	void Update()
	{
		if (intensity > 0)
		{
			this.gameObject.transform.localPosition = Random.insideUnitCircle * intensity;
		}
		else
		{
			this.gameObject.transform.localPosition = Vector3.zero;
		}
	}

	void LateUpdate()
	{
		if (this.doFocusOnObject)
		{
			this.transform.LookAt(this.focus);
		}
	}
}
