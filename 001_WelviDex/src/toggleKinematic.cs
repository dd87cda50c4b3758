/*
 * Makes every listed Rigidbody non-kinematic when a collider with the configured tag enters; it
 * never reverses this.
 */
using UnityEngine;

public class toggleKinematic : MonoBehaviour {

	public string tag;
	public Rigidbody[] movers;

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == tag)
		{
			foreach(Rigidbody r in movers)
			{
				if (r.isKinematic == true)
				{
					r.isKinematic = false;
				}
			}
		}
	}

}
