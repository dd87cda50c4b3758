/*
 * Sequencer event that switches the CameraController's camera on or off. Firing saves the camera's
 * enabled state and sets the new one; stopping or undoing puts the saved state back, and undoing
 * before any fire disables the camera.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Enable CameraController Component")]
	[USequencerEvent("CameraController/Enable Camera")]
	[USequencerEventHideDuration]
	public class USEnableCameraControllerCamera : USEventBase
	{
		public bool enableComponent;
		
		bool prevEnable;
		public override void FireEvent()
		{
			prevEnable = Singleton<CameraController>.Instance.Camera.enabled;
			Singleton<CameraController>.Instance.Camera.enabled = enableComponent;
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
			Singleton<CameraController>.Instance.Camera.enabled = prevEnable;
		}
	}
}
