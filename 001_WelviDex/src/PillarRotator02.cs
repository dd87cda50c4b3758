/*
 * Turns this object between its starting local rotation and that rotation offset by rotDistance,
 * driven by index slider input, while swapping the sun and moon visuals. Awake records both
 * rotations; Start shows the moon, or the sun when inverse is set. Each accepted input starts a
 * chained coroutine. The chain locks further input through ready, plays the moving sound and lerps
 * through rotationCurve, then unlocks input and plays the stop sound. rotated is true while the
 * pillar is at its start rotation.
 */
using UnityEngine;

public class PillarRotator02 : MonoBehaviour
{
    [SerializeField]
    private AudioSource stopSound;

    [SerializeField]
    private AudioSource movingSound;

    [SerializeField]
    private bool inverse;

	public Vector3 rotDistance;
	Quaternion startRot;
    Quaternion endRot;
    bool ready;
	
    /// <summary>
    /// The duration scales with the angle between the two rotations: a 90 degree turn at speed 1
    /// gives 90 / 360 * 1 = 0.25, the duration passed to the lerp.
    /// </summary>
    private float Time
    {
        get
        {
            float hitted = Quaternion.Angle (startRot, endRot);
            float timer =  hitted / 360 * (1/ speed);
            return timer;
        }
    }

	public float speed = 1.0f;
	public AnimationCurve rotationCurve = AnimationCurve.Linear (0f, 0f, 1f, 1f);
    bool rotated = true;

    #region sunmoon fade

    [SerializeField]
    [ColorUsage(false, true, 0f, 3f, 0.125f, 8f)]
    private Color sunGlowColor = Color.white;

    [SerializeField]
    [ColorUsage(false, true, 0f, 3f, 0.125f, 8f)]
    private Color moonGlowColor = Color.white;

    [SerializeField]
    private RendererMaterial sunMaterial;

    [SerializeField]
    private RendererMaterial moonMaterial;

    [SerializeField]
    private AnimatorTrigger sunShowAnimation;

    [SerializeField]
    private AnimatorTrigger sunHideAnimation;

    [SerializeField]
    private AnimatorTrigger moonShowAnimation;

    [SerializeField]
    private AnimatorTrigger moonHideAnimation;

    [SerializeField]
    private Color sunMoonStartColor;

    #endregion

    void Start()
    {
        if (inverse)
        {
            ShowSun();
        }
        else
        {
            ShowMoon();
        }
    }

	// Use this for initialization
    void Awake()
    {	
		startRot = transform.localRotation;
        endRot.eulerAngles = transform.localRotation.eulerAngles + rotDistance;

        ready = true;
    }

	public void Input (IndexSliderEventArgs args)
	{
        if (!ready)
        {
            return;
        }

        // An input of -1 returns to startRot only from endRot, and 1 goes out only from startRot,
        // so repeated input in one direction is ignored.
        if (args.Value == -1  && !rotated) //previous
		{
            // The move starts from the current local rotation. Because ready stays false during a
            // move, that is where the last move ended.
            Rotate (transform.localRotation, startRot, Time);
            if (inverse)
            {
                ShowSun();
            }
            else
            {
                ShowMoon();
            }
            rotated = true;
		}
        else if (args.Value == 1 && rotated) //next
		{	
            Rotate (transform.localRotation, endRot, Time);
            if (inverse)
            {
                ShowMoon();
            }
            else
            {
                ShowSun();
            }
            rotated = false;
		}
	}

    public void ShowSun()
    {
        sunShowAnimation.SetTrigger();
        moonHideAnimation.SetTrigger();
        StartCoroutine(sunMaterial.GetMaterial().FadeMaterialEmission(sunGlowColor, 1f));
        StartCoroutine(moonMaterial.GetMaterial().FadeMaterialEmission(sunMoonStartColor, 1f));
    }

    public void ShowMoon()
    {
        moonShowAnimation.SetTrigger();
        sunHideAnimation.SetTrigger();
        StartCoroutine(moonMaterial.GetMaterial().FadeMaterialEmission(moonGlowColor, 1f));
        StartCoroutine(sunMaterial.GetMaterial().FadeMaterialEmission(sunMoonStartColor, 1f));
    }

    void Rotate(Quaternion from, Quaternion to, float time)
    {
        // Fades the moving sound up to 1 over 0.25 alongside the chain, which later fades it back
        // to 0 and stops it.
        StartCoroutine(movingSound.FadeAudioSourceVolume(0.0f, 1.0f, 0.25f));

        StartCoroutine(this.Chain(
            Extensions.Action(() => { ready = false; }),
            Extensions.Action(() => { movingSound.Play(); }),
            Extensions.LerpOverTime(0.0f, 1.0f, time, f => transform.localRotation = Quaternion.Lerp(from, to, rotationCurve.Evaluate(f))),
            Extensions.Action(() => { ready = true; }),
            Extensions.Action(() => { stopSound.Play(); }),
            movingSound.FadeAudioSourceVolume(1.0f, 0.0f, 0.25f),
            Extensions.Action(() => { movingSound.Stop(); })));
    }
}
