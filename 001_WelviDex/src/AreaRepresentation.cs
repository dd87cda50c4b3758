/*
 * Trigger volume for one area: when a collider with a Player component enters, the area is
 * unlocked through World, and the object can optionally destroy itself. Leaving the volume sends
 * an exit notification with the area's Name.
 */
using UnityEngine;

public class AreaRepresentation : MonoBehaviour {

    [SerializeField]
    private Area area;

    [SerializeField]
    private bool destroyOnTrigger;

    public void OnTriggerEnter(Collider other) {
        Player player = other.GetComponent<Player>();
        if (player != null) {
            World.Unlock(area);
            if (destroyOnTrigger) {
                Destroy(gameObject);
            }
        }
    }

    public void OnTriggerExit(Collider other) {
        Player player = other.GetComponent<Player>();
        if (player != null) {
            AreaNotification.NotifyOnExit(area.Name);
        }
    }
}
