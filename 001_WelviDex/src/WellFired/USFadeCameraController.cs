/*
 * Sequencer event that runs a full-screen ScreenFade over the event's duration, towards or away
 * from the chosen colour.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("Fade the Camera on the CameraController")]
	[USequencerEvent("CameraController/Fade")]
	[ExecuteInEditMode]
	public class USFadeCameraController : USEventBase
	{
		public Direction fadeDirection;
		public Color fadeTo = Color.black;
		
		public enum Direction
		{
			To,
			From,
		}
		
		public void OnEnable()
		{
			// The duration is kept at 0.05 seconds or more, both when the event is enabled and
			// when it is edited in the inspector.
			if (Duration < 0.05f)
			{
				Duration = 0.05f;
			}
		}
		
		public override void FireEvent()
		{
			// To fades alpha from 0 to 1 and From fades it from 1 to 0. The local fadeTo hides the
			// colour field, which is why the colour is read through this.fadeTo below.
			float fadeFrom = (fadeDirection == Direction.To) ? 0 : 1;
			float fadeTo = (fadeDirection == Direction.To) ? 1 : 0;
			ScreenFade.FadeAlpha(fadeFrom, fadeTo, Duration, this.fadeTo);
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
		
		public override void StopEvent()
		{
			UndoEvent();
		}
		
		public void OnValidate()
		{
			if (Duration < 0.05f)
			{
				Duration = 0.05f;
			}
		}
	}
}
