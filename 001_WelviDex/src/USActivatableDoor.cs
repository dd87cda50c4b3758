/*
 * Sequencer event that, when fired, activates the assigned door if activate is set and inactivates
 * it otherwise; with no door assigned it does nothing.
 */
using UnityEngine;
using WellFired;

[USequencerEvent("Door/(In)Activate Door")]
[USequencerFriendlyName("(In)Activate Door")]
[USequencerEventHideDuration]
public class USActivatableDoor : USEventBase
{

	[SerializeField]
	private ActivatableDoor door;

	[SerializeField]
	private bool activate;

	public override void FireEvent()
	{
		if (door != null) {
			if (activate) {
				door.Activate();
			}
			else {
				door.Inactivate();
			}
		}
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
