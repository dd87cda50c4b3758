/*
 * Respawns a Player whose collider enters this trigger, through Respawner.Respawn.
 */
using UnityEngine;

public class RespawnTrigger : Respawner
{

    public void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if(player != null)
        {
            Respawn(player);
        }
    }

}
