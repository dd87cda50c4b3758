/*
 * Records whether a player in the Bird state is inside this trigger. Boost runs once per physics
 * step while that flag holds. It pulls the rigidbody's velocity toward its current direction at
 * the starting speed plus a fixed boost, and adds torque that turns the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindTunnelStaticPoint : MonoBehaviour {

    private bool isInTunnel;
    public GameObject tower;
    public float forcePower = 500;
    public float angularForce = 100;
    public float velocityDiffRate = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        Player p = other.GetComponent<Player>();
        if (p != null && p.IsInState("Bird"))
        {
            isInTunnel = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        Player p = other.GetComponent<Player>();
        if (p != null)
        {
            isInTunnel = false;
        }
    }

    IEnumerator Boost(Vector3 force, Player p)
    {
        Vector3 currentDir = p.GetComponent<Rigidbody>().velocity.normalized;
        float currentSpeed = p.GetComponent<Rigidbody>().velocity.magnitude;

        // The boost is force times forcePower divided by mass, so heavier bodies gain less. The
        // speed term stays at the magnitude sampled when Boost started.
        Vector3 velocityAdd = force * forcePower / p.GetComponent<Rigidbody>().mass;
        Vector3 newVelocity = currentDir * currentSpeed + velocityAdd;

        while (isInTunnel)
        {
            yield return new WaitForFixedUpdate();
            currentDir = p.GetComponent<Rigidbody>().velocity.normalized;
            newVelocity = currentDir * currentSpeed + velocityAdd;
            // Crossing the player's forward with the direction to the tower gives an axis that
            // turns forward toward the tower.
            Vector3 cross = Vector3.Cross(p.transform.forward, tower.transform.position - p.transform.position);
            // Each step covers only part of the gap. With a fixed step of 0.02 and
            // velocityDiffRate 1, velocity moves 2 percent of the way toward newVelocity.
            p.GetComponent<Rigidbody>().velocity = Vector3.Lerp(p.GetComponent<Rigidbody>().velocity, newVelocity, Time.fixedDeltaTime * velocityDiffRate);
            p.GetComponent<Rigidbody>().AddTorque(cross * angularForce);
        }
    }
}
