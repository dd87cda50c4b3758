/*
 * Sequencer event that starts the assigned bell ringing when fired; it does nothing if no bell is
 * assigned.
 */
using UnityEngine;
using WellFired;

[USequencerFriendlyName("Start Bell Ring")]
[USequencerEvent("Bell/Start Ringing")]
[USequencerEventHideDuration]
public class USBellStartRinging : USEventBase
{
    [SerializeField]
    private BaseBell bell;

	public override void FireEvent()
	{
        if (bell != null) {
            bell.StartRinging();
        }
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
