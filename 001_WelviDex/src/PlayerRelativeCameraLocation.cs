/*
 * Reports its stored position as an offset from the player's current position.
 */
using UnityEngine;

public class PlayerRelativeCameraLocation : CameraLocation
{
	public override Vector3 Position
	{
		get{ return  Player.Instance.CachedTransform.position + position;}
	}
}
