/*
 * Copies the player's world rotation onto this object every frame.
 */
using UnityEngine;

public class MimicRotation : MonoBehaviour
{
	private void Update ()
	{
        transform.rotation = Player.Instance.CachedTransform.rotation;
    }
}
