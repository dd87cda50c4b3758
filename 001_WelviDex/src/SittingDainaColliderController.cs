/*
 * Every frame, switches between two colliders by the player's height. Below this object's y plus
 * yOffset the large collider is on; at or above it the small one is on. Nothing changes while no
 * player exists.
 */
using UnityEngine;

public class SittingDainaColliderController : MonoBehaviour 
{
	[SerializeField]
	private Collider largeCollider;
	[SerializeField]
	private Collider smallCollider;
	[SerializeField]
	private float yOffset;

	private void Update () 
	{
		if (Player.Instance == null)
		{
			return;
		}

		if (Player.Instance.CachedTransform.position.y < transform.position.y + yOffset)
		{
			smallCollider.enabled = false;
			largeCollider.enabled = true;
		}
		else
		{
			smallCollider.enabled = true;
			largeCollider.enabled = false;
		}
	}
}
