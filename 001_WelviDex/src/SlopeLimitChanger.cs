/*
 * Sets the player's character controller slope limit to newSlopeLimit while a collider tagged
 * Player is inside this trigger.
 */
using UnityEngine;

public class SlopeLimitChanger : MonoBehaviour {

    public GameObject player;

    private float origSlopeLimit;
    private CharacterController CharacterController;

    public float newSlopeLimit = 10;
	// Use this for initialization
	void Start () 
    {
        CharacterController = player.GetComponent<CharacterController>();
        // Read once at Start, so every exit restores this value even if another script changed the
        // limit in the meantime.
        origSlopeLimit = CharacterController.slopeLimit;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            CharacterController.slopeLimit = newSlopeLimit;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            CharacterController.slopeLimit = origSlopeLimit;
        }
    }
}
