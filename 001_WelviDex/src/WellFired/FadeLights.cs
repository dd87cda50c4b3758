/*
 * Drives the intensity of every light under this object. Setting Intensity applies the value at
 * once. FadeIntensity starts one fade coroutine per light, from the stored intensity to a target.
 * The sequencer event below calls FadeIntensity over the event's duration when it fires.
 */
using UnityEngine;
using WellFired;

public class FadeLights : MonoBehaviour
{
	[SerializeField]
	private float intensity;

	private Light[] lights;

	public Light[] Lights
	{
		get
		{
			// Lights are gathered once, on first use; lights added later are not picked up.
			if (lights == null)
			{
				lights = GetComponentsInChildren<Light>();
				if (lights == null)
				{
					lights = new Light[0];
				}
			}

			return lights;
		}
	}

	public float Intensity
	{
		get
		{
			return intensity;
		}

		set
		{
			if (value != intensity)
			{
				intensity = value;
				foreach (Light item in Lights)
				{
					item.intensity = Intensity;
				}
			}
		}
	}

	public void FadeIntensity(float end, float time)
	{
		foreach (Light item in Lights)
		{
			StartCoroutine(item.FadeLightIntensity(intensity, end, time));
		}
	}
}

namespace WellFired
{
	[USequencerFriendlyName("Fade Lights Intensity")]
	[USequencerEvent("Ending/Fade Lights/Fade Intensity")]
	public class USFadeLightsFadeIntensity : USEventBase
	{
		[SerializeField]
		private global::FadeLights fadeLights;

		[SerializeField]
		private float endIntensity = 1f;
		
		public override void FireEvent()
		{
			fadeLights.FadeIntensity(endIntensity, Duration);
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
