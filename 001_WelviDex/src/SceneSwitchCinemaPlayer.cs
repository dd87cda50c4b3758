/*
 * Runs the base stop handling, then starts the assigned SceneSwitcher's transition when one is
 * set.
 */
using UnityEngine;

public class SceneSwitchCinemaPlayer : CinemaPlayer {
    [SerializeField]
    private SceneSwitcher sceneSwitcher;
    
    protected override void OnCinemaStopped(WellFired.USSequencer stoppedSequence) {
        base.OnCinemaStopped(stoppedSequence);

        if (sceneSwitcher != null) {
            sceneSwitcher.Transition();
        }
    }
}
