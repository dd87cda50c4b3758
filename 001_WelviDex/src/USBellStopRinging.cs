/*
 * Sequencer event that stops the assigned bell ringing when fired; it does nothing if no bell is
 * assigned.
 */
using UnityEngine;
using WellFired;

[USequencerFriendlyName("Stop Bell Ring")]
[USequencerEvent("Bell/Stop Ringing")]
[USequencerEventHideDuration]
public class USBellStopRinging : USEventBase
{
    [SerializeField]
    private BaseBell bell;

	public override void FireEvent()
	{
        if (bell != null) {
            bell.StopRinging();
        }
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
