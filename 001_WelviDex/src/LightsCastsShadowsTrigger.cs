/*
 * Turns shadows on a list of lights on or off when a collider with a Player component enters or
 * leaves this trigger. With turnOnInTrigger set, lights start with no shadows and have hard
 * shadows while the player is inside. Cleared, entering removes shadows and leaving sets them to
 * hard.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightsCastsShadowsTrigger : MonoBehaviour {

	[SerializeField]
	private List<Light> lights = new List<Light>();

	[SerializeField]
	private bool turnOnInTrigger = true;

	void Start()
	{
		// Shadows are only cleared at Start in turn-on mode. Lights added later keep their setting
		// until the next trigger event.
		if(TurnOn)
		{
			//we need start shadows Off
			foreach(var light in lights)
			{
				light.shadows = LightShadows.None;
			}
		}
	}

	public int Count
	{
		get
		{
			return lights.Count;
		}
	}

	public bool TurnOn
	{
		get
		{
			return turnOnInTrigger;
		}
		set
		{
			turnOnInTrigger = value;
		}
	}

	/// <summary>
	/// Colliders without a Player component are ignored.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		var player = other.GetComponent<Player>();
		if(player != null)
		{
			if(turnOnInTrigger)
			{
				CullOff();
			}
			else
			{
				CullOn();
			}
		}
	}

	public void OnTriggerExit(Collider other)
	{
		var player = other.GetComponent<Player>();
		if(player != null)
		{
			if(turnOnInTrigger)
			{
				CullOn();
			}
			else
			{
				CullOff();
			}
		}
	}

	/// <summary>
	/// Despite the name, this turns shadows off.
	/// </summary>
	private void CullOn()
	{
		foreach(var light in lights)
		{
			light.shadows = LightShadows.None;
		}
	}

	private void CullOff()
	{
		foreach(var light in lights)
		{
			light.shadows = LightShadows.Hard;
		}
	}

	public void AddLight(Light light)
	{
		// A light already in the list is skipped, so each light appears once.
		if(lights.Contains(light))
			return;

		lights.Add(light);
	}

	public void Clear()
	{
		lights.Clear();
	}
}
