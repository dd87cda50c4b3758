/*
 * Sets this object's euler rotation to newRotation whenever Rotate is called.
 */
using UnityEngine;

public class TriggerRotator : MonoBehaviour
{
	public Vector3 newRotation;	

	public void Rotate ()
	{
		transform.eulerAngles = newRotation;
	}
}
