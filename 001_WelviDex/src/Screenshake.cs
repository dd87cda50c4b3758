/*
 * Shake of amount times intensity, with amount falling by decayRate per second until the shake
 * returns zero.
 */
using UnityEngine;

public class Screenshake : IScreenshake
{
	private float				amount;
	private float 				intensity;
	private float				decayRate;
	private Vector3				shake;

	public Screenshake(float amount, float intensity, float decayRate)
	{
		this.amount = amount;
		this.intensity = intensity;
		this.decayRate = decayRate;
	}

	public Vector3 GetShake (float deltaTime)
	{
		shake = Random.insideUnitSphere * amount * intensity;
		// Decay follows the draw; e.g. amount 1 and decayRate 2 ends after 0.5 s.
		amount = Mathf.Clamp(amount - (decayRate * deltaTime), 0, float.MaxValue);

		return shake;
	}

	public override string ToString()
	{
		return "Screenshake: " + shake;
	}
}
