// Stand-in for the light beam effect: a volumetric beam of light whose strength fades.
using UnityEngine;

/// <summary>
/// A beam of light. Plain: it draws nothing, so a fade changes nothing.
/// </summary>
public class Lightbeam : MonoBehaviour
{
	/// <summary>Fades the beam's strength to <paramref name="target"/> over <paramref name="time"/> seconds.</summary>
	public void Fade(float target, float time)
	{
	}
}
