// Stand-in for the light beam effect: a volumetric beam of light whose strength fades.
using UnityEngine;

/// <summary>
/// A beam of light. Plain: it keeps the strength it was asked to fade to and draws nothing.
/// </summary>
public class Lightbeam : MonoBehaviour
{
	/// <summary>The strength the beam fades to (0 is off).</summary>
	public float TargetStrength { get; private set; }

	/// <summary>Seconds the last fade takes.</summary>
	public float FadeTime { get; private set; }

	/// <summary>Fades the beam's strength to <paramref name="target"/> over <paramref name="time"/> seconds.</summary>
	public void Fade(float target, float time)
	{
		TargetStrength = target;
		FadeTime = time;
	}
}
