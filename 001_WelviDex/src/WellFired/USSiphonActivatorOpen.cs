/*
 * Sequencer event that opens or closes the assigned siphon activator according to the open flag,
 * and does nothing when none is assigned.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Open/Close Siphon Activator")]
	[USequencerEvent("Puzzles/Siphon Activator/Open or Close")]
	[USequencerEventHideDuration]
	public class USSiphonActivatorOpen : USEventBase
	{
		public EastKey.SiphonActivator siphonActivator;
		public bool open;
		
		public override void FireEvent()
		{
			if (siphonActivator == null)
			{
				return;
			}
			
			if (open)
			{
				siphonActivator.Open();
			}
			else
			{
				siphonActivator.Close();
			}
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
	}
}
