/*
 * When a player in the Bird state enters this trigger, gives its flying component the tunnel's
 * forward direction, added velocity and rotational force, and marks it as in wind.
 */
using UnityEngine;

public class WindTunnel : MonoBehaviour {
    private float targetSpeed;
    public float velocityAdd = 10;
    public float rotationalForce = 100;
    public float velocityDiffRate = 1;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        Player p = other.GetComponent<Player>();
        if (p != null && p.IsInState("Bird"))
        {
            p.Flying.IsInWind = true;
            p.Flying.WindDir = transform.forward;
            p.Flying.WindVelocityAdd = velocityAdd;
            p.Flying.WindRotationalForce = rotationalForce;
        }
    }
    void OnTriggerExit(Collider other)
    {
        Player p = other.GetComponent<Player>();
        // Exit does not check the Bird state, so a player leaving in any state has all four wind
        // values cleared.
        if (p != null)
        {
            p.Flying.IsInWind = false;
            p.Flying.WindDir = Vector3.zero;
            p.Flying.WindVelocityAdd = 0;
            p.Flying.WindRotationalForce = 0;
        }
    }
}
