/*
 * Sequencer event that activates the assigned rift stone when fired, and does nothing when no
 * stone is assigned.
 */
using UnityEngine;
using WellFired;

[USequencerEvent("RiftStone/Activate")]
[USequencerFriendlyName("Activate")]
[USequencerEventHideDuration]
public class USActivateRiftStone : USEventBase
{

	[SerializeField]
	private RiftStone riftStone;

	public override void FireEvent()
	{
		if (riftStone != null) {
			riftStone.Activate ();
		}
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
