/*
 * Sequencer event that, when fired, fades a named float property on the affected object's renderer
 * material from start to end over the event's duration. A coroutine steps the fade once per frame,
 * and an object without a renderer is ignored.
 */
using UnityEngine;
using System.Collections;

namespace WellFired
{
	[USequencerFriendlyName("Fade Material Float")]
	[USequencerEvent("Material/Fade Material Float")]
	public class USFadeMaterialFloat : USEventBase
	{
		public string valueName;
		public float start, end;
		
		public override void FireEvent()
		{
			Renderer whoseMaterialIsIt = AffectedObject.GetComponent<Renderer>();
			if(whoseMaterialIsIt != null)
			{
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
			m.SetFloat(valueName, start);
		
			while(percentage < 1)
			{
				float timeSinceStart = Time.time - enterTime;
				// With a 2 second duration, 0.5 seconds in gives a factor of 0.25, a quarter of
				// the way. Mathf.Lerp clamps the factor, and the set after the loop writes end
				// exactly.
				percentage = timeSinceStart / transitionTime;
			
				float value = Mathf.Lerp(start, end, percentage);
				m.SetFloat(valueName, value);
			
				yield return new WaitForEndOfFrame();
			}
		
			m.SetFloat(valueName, end);
		}
	}
}
