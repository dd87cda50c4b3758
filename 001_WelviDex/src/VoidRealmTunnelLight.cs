using UnityEngine;

public class VoidRealmTunnelLight : MonoBehaviour
{	

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Follows the player every frame. Player.Instance must exist.
		transform.position = Player.Instance.CachedTransform.position;
	}
}
