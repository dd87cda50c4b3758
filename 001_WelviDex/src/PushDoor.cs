/*
 * Slides this object from its start position toward start plus movingDistance while the slider
 * value is negative, and back otherwise. Input sets pushing and starts or stops the up and down
 * sounds whenever that changes. Update advances journey at forwardSpeed or backSpeed, clamps it to
 * 0..1, lerps the position, and fades a sound out when an end is reached.
 */
using UnityEngine;

public class PushDoor : MonoBehaviour
{
	public float value;
	public Vector3 movingDistance;
	public float forwardSpeed = 1.0f, backSpeed = 1.0f;
	public bool pushing;
	public float journey;
    float timer;

	public Vector3 startPos;
	public Vector3 endPos;

    [SerializeField]
    private AudioSource upSound;

    [SerializeField]
    private AudioSource downSound;

    float journeyLastFrame;
    bool pushingLastFrame;
	
	// Use this for initialization
	void Start () 
	{
		startPos = transform.position;
		endPos = startPos + movingDistance;

        if (upSound != null)
        {
            // Play followed by Pause leaves each sound primed, so StartSound can resume it with
            // UnPause.
            upSound.Play();
            upSound.Pause();
        }

        if (downSound != null)
        {
            downSound.Play();
            downSound.Pause();
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
        UpdateJourney();
        transform.position = Vector3.Lerp(startPos, endPos, journey);

        // journeyLastFrame makes each end stop fire only on the frame that journey first reaches
        // the end, for example when 0.98 is clamped to 1.
        if (pushing && journey == 1.0f && journeyLastFrame != 1.0f)
        {
            StopSound(upSound);
        }

        if (!pushing && journey == 0.0f && journeyLastFrame != 0.0f)
        {
            StopSound(downSound);
        }

        pushingLastFrame = pushing;
        journeyLastFrame = journey;
	}

    void StartSound(AudioSource source)
    {
        if (source == null)
        {
            return;
        }

        source.volume = 1.0f;
        source.UnPause();
    }

    void StopSound(AudioSource source)
    {
        if (source == null)
        {
            return;
        }

        StartCoroutine(this.Chain(source.FadeAudioSourceVolume(1.0f, 0.0f, 0.15f),
            Extensions.Action(() => { source.Pause(); })));
    }

    void UpdateJourney()
    {
        if (pushing)
        {
            journey += forwardSpeed * TimeManager.GlobalDeltaTime;
        }
        else
        {
            journey -= backSpeed * TimeManager.GlobalDeltaTime;
        }

        journey = Mathf.Clamp01(journey);
    }

    void StartedPushing()
    {
        StartSound(upSound);
        StopSound(downSound);
    }

    void StoppedPushing()
    {
        StopSound(upSound);
        StartSound(downSound);
    }

	public void Input (ValueSliderEventArgs args)
	{
        // Mathf.Sign returns 1 for zero as well as for positive values, so only a negative value
        // pushes: -0.3 pushes, while 0 and 0.5 retract.
        pushing = !(Mathf.Sign(args.Value) == 1.0f);

        if (pushing && !pushingLastFrame)
        {
            StartedPushing();
        }

        if (!pushing && pushingLastFrame)
        {
            StoppedPushing();
        }

        value = args.Value;
	}
}
