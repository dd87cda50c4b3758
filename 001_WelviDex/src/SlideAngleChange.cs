/*
 * Sets the player's controller slope limit to newSlopeLimit inside this trigger, and on exit
 * restores the value it read from Player.Instance at start.
 */
using UnityEngine;

public class SlideAngleChange : MonoBehaviour
{
	public float newSlopeLimit;
	float origSlopeLimit;
	void Start ()  
	{
		Player player = Player.Instance;

		if (player != null)
		{
			origSlopeLimit = player.Controller.slopeLimit;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		Player player = other.GetComponent<Player>();

		if (player != null)
		{
			player.Controller.slopeLimit = newSlopeLimit;
		}
	}

	void OnTriggerExit (Collider other)
	{
		Player player = other.GetComponent<Player>();
		
		if (player != null)
		{
			player.Controller.slopeLimit = origSlopeLimit;
		}
	}
}
