/*
 * Keeps a player standing in this trigger parented to the given object, and unparents the player
 * when they leave.
 */
using UnityEngine;

public class Parenter : MonoBehaviour
{
	public GameObject parent;
	private void OnTriggerStay(Collider other)
	{
		Player player = other.GetComponent<Player>();
	
		if(player != null)
			player.SetParent(parent.transform);
	}
	
	private void OnTriggerExit(Collider other)
	{
		Player player = other.GetComponent<Player>();
	
		if(player != null)
	 		player.SetParent(null);
	}
}
