/*
 * Sequencer event that sets the assigned rotating rift stone's Activated flag to the configured
 * value when fired, so the same event type both switches it on and off.
 */
using UnityEngine;
using WellFired;

[USequencerEvent("Rotating Rift Stone/Activate")]
[USequencerFriendlyName("Activate")]
[USequencerEventHideDuration]
public class USActivateRotatingRiftStone : USEventBase
{

	[SerializeField]
	private RiftRotatingStone riftStone;

	[SerializeField]
	private bool active;

	public override void FireEvent()
	{
		if (riftStone != null) {
			riftStone.Activated = active;
		}
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
