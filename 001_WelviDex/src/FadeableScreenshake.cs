/*
 * Shakes at a set intensity until End fades it to zero with a MovementEffects coroutine; at zero,
 * GetShake returns a zero vector and Screenshaker removes it.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class FadeableScreenshake : IScreenshake
{
	private Vector3						shake;

	private float						FadeTime { get; set; }
	private float						Intensity { get; set; }

	public FadeableScreenshake(float intensity)
	{
		Intensity = intensity;
	}

	public Vector3 GetShake(float deltaTime)
	{
		if (deltaTime != 0)
		{
			shake = Random.insideUnitSphere * Intensity;
		}
		return shake;
	}

	public void End(MonoBehaviour monoBehaviour, float fadeTime)
	{
		FadeTime = fadeTime;
		Timing.RunCoroutine(FadeIntensity(this, Intensity, 0, FadeTime));
	}

	public static IEnumerator<float> FadeIntensity(FadeableScreenshake shake, float start, float end, float transitionTime)
	{
		// Zero time jumps to the end value, avoiding a division by zero.
		if (transitionTime == 0)
		{
			shake.Intensity = end;
			yield break;
		}

		float enterTime = Time.time;
		float percentage = 0;

		while (percentage < 1)
		{
			float timeSinceStart = Time.time - enterTime;
			// E.g. from 2 to 0 over 0.5 s, intensity is 1 after 0.25 s; the clamp makes the last
			// step land exactly on end.
			percentage = Mathf.Clamp01(timeSinceStart / transitionTime);
			shake.Intensity = Mathf.Lerp(start, end, percentage);

			yield return 0f;
		}
	}

	public override string ToString()
	{
		return "Fadeable Screenshake: " + shake;
	}
}
