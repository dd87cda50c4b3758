/*
 * Sequencer event that, when fired, makes the assigned trigger available or unavailable according
 * to the activate flag. Stopping the event calls the empty undo, so the change stays.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Activate Trigger")]
	[USequencerEvent("Trigger/Activate Trigger")]
	[USequencerEventHideDuration]
	public class USActivateTrigger : USEventBase
	{
		public bool activate = false;
		public Trigger trigger;
		
		public override void FireEvent()
		{
			if (activate)
			{
				trigger.MakeAvailable();
			}
			else
			{
				trigger.MakeUnavailable();
			}
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
		
		public override void StopEvent()
		{
			UndoEvent();
		}
		
		public override void UndoEvent()
		{
		}
	}
}
