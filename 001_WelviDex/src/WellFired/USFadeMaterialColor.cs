/*
 * Sequencer event that, when fired, fades a named colour property on the affected object's
 * renderer material from start to end over the event's duration. A coroutine steps the fade once
 * per frame, and an object without a renderer is ignored.
 */
using UnityEngine;
using System.Collections;

namespace WellFired
{
	[USequencerFriendlyName("Fade Material Color")]
	[USequencerEvent("Material/Fade Material Color")]
	public class USFadeMaterialColor : USEventBase
	{
		public string valueName;
		public Color start, end;
		
		public override void FireEvent()
		{
			Renderer whoseMaterialIsIt = AffectedObject.GetComponent<Renderer>();
			if(whoseMaterialIsIt != null)
			{
				// Changing sharedMaterial changes every renderer that uses the same material.
				StartCoroutine(FadeMaterialFloat(whoseMaterialIsIt.sharedMaterial, Duration));
			}
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
		
		public override void StopEvent()
		{
		}
		
		public override void UndoEvent()
		{
		}
		
		public IEnumerator FadeMaterialFloat(Material m, float transitionTime)
		{
			float enterTime = Time.time;
			float percentage = 0;
			m.SetColor(valueName, start);
		
			while(percentage < 1)
			{
				float timeSinceStart = Time.time - enterTime;
				percentage = timeSinceStart / transitionTime;
			
				Color value = Color.Lerp(start, end, percentage);
				m.SetColor(valueName, value);
			
				yield return new WaitForEndOfFrame();
			}
		
			// This final set writes the end colour exactly, however the last frame's factor fell.
			m.SetColor(valueName, end);
		}
	}
}
