/*
 * Fades a light from zero up to its starting intensity after FadeIn is called, with an optional
 * countdown first, then removes this component.
 */
using UnityEngine;

public class lightFadeIn : MonoBehaviour {

	public Light fadeLight;

	float origIntensity;
	bool activated = false;
	float timer = 0f;
	[SerializeField]
	private bool delay = false;
	[SerializeField]
	private float delayTimer = 1f;


	// Use this for initialization
	void Start () {

		fadeLight.gameObject.SetActive(true);
		origIntensity = fadeLight.intensity;
		fadeLight.intensity = 0f;
	}

	// Update is called once per frame
	void Update () {
		if (activated == true)
		{
			if (delay == false)
			{
				timer += TimeManager.GlobalDeltaTime;
				// The intensity rises linearly, so the full fade takes about one second of
				// deltaTime.
				fadeLight.intensity = Mathf.Lerp(0, origIntensity, timer);

				if (fadeLight.intensity >= origIntensity)
				{
					Destroy(this);
				}
			}
			else if (delay == true)
			{
				// The countdown runs only after activation, and the fade starts on the frame after
				// it reaches zero.
				delayTimer -= TimeManager.GlobalDeltaTime;

				if (delayTimer <= 0)
				{
					delay = false;
				}
			}
		}
	}

	public void FadeIn()
	{
		activated = true;
	}
}
