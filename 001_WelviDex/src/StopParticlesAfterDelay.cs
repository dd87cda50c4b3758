/*
 * Deactivates its GameObject once more than delay seconds of TimeManager.GlobalDeltaTime have
 * accumulated, resetting the timer so the countdown restarts on reactivation.
 */
using UnityEngine;

public class StopParticlesAfterDelay : MonoBehaviour {
    [SerializeField]
    private float delay = 2.0f;
    private float timer;

    private void Update() {
        timer += TimeManager.GlobalDeltaTime;
        if (timer > delay) {
            timer = 0f;
            gameObject.SetActive(false);
        }
    }
}
