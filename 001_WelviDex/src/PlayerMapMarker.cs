/*
 * Map marker that follows the player's transform.
 */
using UnityEngine;

public class PlayerMapMarker : MapMarker
{
	protected override void Start() {
		base.Start();

		Track(Player.Instance.transform);
	}
}
