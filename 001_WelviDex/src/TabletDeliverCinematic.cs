/*
 * Applies one optional SetQuest when the cinematic starts and another when it finishes. Neither
 * override calls the base, so both subscriptions last until the component is disabled.
 */
using UnityEngine;

public class TabletDeliverCinematic : AbstractCinematic {
    [SerializeField]
    private SetQuest startedPlayingQuests;
    [SerializeField]
    private SetQuest finishedPlayingQuests;

    protected override void OnStartedPlaying() {
        if (startedPlayingQuests != null) {
            startedPlayingQuests.Set();
        }
    }

    protected override void OnFinishedPlaying(bool skipped) {
        if (finishedPlayingQuests != null) {
            finishedPlayingQuests.Set();
        }
    }
}
