/*
 * Sequencer event that sets the CameraController component's enabled state when fired, and
 * restores the state it saved when stopped or undone.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Enable CameraController Component")]
	[USequencerEvent("CameraController/Enable")]
	[USequencerEventHideDuration]
	public class USEnableCameraController : USEventBase
	{
		public bool enableComponent;
		
		bool prevEnable;
		public override void FireEvent()
		{
			// The state is saved at fire time so undo can restore it; undoing before any fire
			// applies the default of false.
			prevEnable = Singleton<CameraController>.Instance.enabled;
			Singleton<CameraController>.Instance.enabled = enableComponent;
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
			Singleton<CameraController>.Instance.enabled = prevEnable;
		}
	}
}
