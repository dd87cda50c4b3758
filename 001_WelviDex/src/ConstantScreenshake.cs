/*
 * Shakes at a fixed strength until End zeroes intensity, after which the next frame's zero offset
 * makes Screenshaker drop it.
 */
using UnityEngine;

public class ConstantScreenshake : IScreenshake
{
	private float				intensity;
	private Vector3				shake;

	public ConstantScreenshake(float intensity)
	{
		this.intensity = intensity;
	}

	public Vector3 GetShake(float deltaTime)
	{
		// Zero delta time, e.g. while paused, repeats the last offset.
		if (deltaTime != 0)
		{
			shake = Random.insideUnitSphere * intensity;
		}
		return shake;
	}

	public void End()
	{
		intensity = 0f;
	}

	public override string ToString()
	{
		return "Constant Screenshake: " + shake;
	}
}
