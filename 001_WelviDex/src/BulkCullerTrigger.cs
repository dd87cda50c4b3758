/*
 * Hides the inherited renderers while a collider with a Player component is inside this trigger,
 * and shows them again when it leaves.
 */
using UnityEngine;

public class BulkCullerTrigger : BulkCuller
{
    public void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            CullOn();
        }
    }

    public void OnTriggerExit(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            CullOff();
        }
    }
}
