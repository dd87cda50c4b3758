/*
 * Sums all active shakes into one transform's local position each Update, dropping any shake that
 * returns exactly zero.
 */
using System.Collections.Generic;
using System.Text;
using MovementEffects;
using UnityEngine;

public class Screenshaker
{
	private Transform							transform;

	private List<IScreenshake>					shakes;
	public Screenshaker(Transform transform)
	{
		shakes = new List<IScreenshake>();
		this.transform = transform;
	}

	public bool IsShaking
	{
		get { return shakes.Count > 0; }
	}

	public void Start(IScreenshake screenshake)
	{
		shakes.Add(screenshake);
	}

	public void Update()
	{
		Vector3 shakeTotal = Vector3.zero;
		// Iterates backwards so RemoveAt does not skip the next entry.
		for (int i = shakes.Count - 1; i >= 0; i--)
		{
			IScreenshake shake = shakes[i];
			Vector3 shakeDelta = shake.GetShake(TimeManager.GlobalDeltaTime);
			if (shakeDelta == Vector3.zero)
			{
				shakes.RemoveAt(i);
				continue;
			}
			shakeTotal += shakeDelta;
		}



		// With no shakes left the sum is zero, so the transform settles back to its local origin.
		transform.localPosition = shakeTotal;
	}

	public override string ToString()
	{
		var sb = new StringBuilder();
		foreach (IScreenshake shake in shakes)
		{
		sb.AppendLine(shake.ToString());
		}

		return sb.ToString();
	}
}
