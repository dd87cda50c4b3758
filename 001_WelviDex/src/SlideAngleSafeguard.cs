/*
 * Resets the player's controller slope limit to the value read from Player.Instance at start, both
 * on entering and on leaving this trigger.
 */
using UnityEngine;

public class SlideAngleSafeguard : MonoBehaviour
{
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
			player.Controller.slopeLimit = origSlopeLimit;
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
