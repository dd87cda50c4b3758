/*
 * Runs the base stop handling, then destroys its own GameObject.
 */
using UnityEngine;

public class SceneCinemaPlayer : CinemaPlayer {
    protected override void OnCinemaStopped(WellFired.USSequencer stoppedSequence) {
        base.OnCinemaStopped(stoppedSequence);
        
        Destroy(gameObject);
    }
}
