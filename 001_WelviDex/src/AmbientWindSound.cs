/*
 * Eases an AudioSource's volume toward the player's speed divided by cofficient, at a rate scaled
 * by fadeSpeed. It holds the volume at zero while no player is known.
 */
using UnityEngine;

public class AmbientWindSound : MonoBehaviour
{
	private Player p;

	public float cofficient = 100;
	public float fadeSpeed = 1f;

	private void Start()
	{
		p = Player.Instance;
	}

	private void Update()
	{
		if(p != null)
		{
			GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, p.Velocity.magnitude / cofficient, TimeManager.GlobalDeltaTime * fadeSpeed);
		}
		else
		{
			GetComponent<AudioSource>().volume = 0f;
		}
	}
}
