/*
 * Starts an NPC's dialogue as soon as a Player enters this trigger, with no input needed.
 */
using UnityEngine;

public class AutoNPCInteract : MonoBehaviour
{
    // VARIABLES ---------------------------------------------------------------

    [SerializeField]
    private AbstractNPC npc;
    [SerializeField]
    private bool once;

    // METHODS -----------------------------------------------------------------

    protected virtual void OnTriggerEnter(Collider other)
    {
        Player p = other.GetComponent<Player>();

        if (p != null && npc != null)
        {
            // Registering first gives the NPC the interacting object and lastCollection that its
            // Interact and OnStarted rely on; with once set, the object is destroyed even if no
            // dialogue started.
            npc.AddInteract(p.Interacts, p.gameObject);
            npc.Interact();

            if (once)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
