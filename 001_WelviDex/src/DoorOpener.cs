/*
 * Opens the assigned door when any collider carrying a Player component enters its trigger.
 */
using UnityEngine;

public class DoorOpener : MonoBehaviour
{
    [SerializeField]
    private Door door;

    public void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            this.door.Open();
        }
    }

    private void Reset()
    {
        if (door == null)
        {
            // Reset runs in the editor when the component is added or reset, and fills in a Door
            // from the same GameObject if none is assigned.
            door = GetComponent<Door>();
        }
    }
}
