/*
 * Destroys the whole game object of any collider entering this trigger.
 */
using UnityEngine;

public class DestroyObjectOnEnter : MonoBehaviour 
{
	public void OnTriggerEnter(Collider other)
	{
		Destroy (other.gameObject);
	}
}
