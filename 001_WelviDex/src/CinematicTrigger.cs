/*
 * Starts the referenced CinemaPlayer when an object with a Player component enters the trigger.
 * After a successful start, disableOnPlay decides whether its trigger colliders and this component
 * are switched off or set enabled.
 */
using UnityEngine;
/// <summary>
/// Used to trigger a cinematic when the player enters a trigger zone
/// </summary>
public class CinematicTrigger : MonoBehaviour {
    [SerializeField]
    private CinemaPlayer cinemaPlayer;
    [SerializeField]
    private bool disableOnPlay;
    public void OnTriggerEnter(Collider other) {
        if (cinemaPlayer == null) {
            return;
        }
        var player = other.GetComponent<Player>();
        if (player != null && cinemaPlayer.TryPlaySequence()) {
            Collider[] colliders = GetComponents<Collider>();
            for (int i = 0; i < colliders.Length; i++) {
                if (colliders[i].isTrigger) {
                    colliders[i].enabled = !disableOnPlay;
                }
            }
            enabled = !disableOnPlay;
        }
    }
}
