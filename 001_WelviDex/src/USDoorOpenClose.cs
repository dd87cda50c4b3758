/*
 * Sequencer event that opens the assigned door when open is set and closes it otherwise; firing
 * does nothing when no door is assigned.
 */
using UnityEngine;
using WellFired;

[USequencerFriendlyName("Open or Close Door")]
[USequencerEvent("Door/Open or Close Door")]
[USequencerEventHideDuration]
public class USDoorOpenClose : USEventBase {

    [SerializeField]
    private Door door;

    [SerializeField]
    private bool open;

	public override void FireEvent() {
	    if (door != null) {
	        if (open) {
                door.Open ();
	        } else {
	            door.Close ();
	        }
	    }
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
