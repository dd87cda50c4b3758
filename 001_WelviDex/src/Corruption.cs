/*
 * Plays the corruption growth: it starts a 3D sound and the stone eruption, moves the object from
 * its start position to endPos, fades the sound out, then stops everything and removes this
 * component.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using System.Collections;

public class Corruption : MonoBehaviour {

    [SerializeField]
    private  StoneErruption stoneErruption;
    [SerializeField]
    private PlaySoundResult activeSound;
    [SerializeField]
    private GameObject sound;

    [SerializeField]
    private float speed = 10;

    [SerializeField]
    private Vector3 endPos;
    private Vector3 startPos;

    private void Start()
    {
        // Captured in Start, so activate should run after Start, or the move begins from the zero
        // vector.
        startPos = transform.localPosition;
    }

    public void activate()
    {
        activeSound = MasterAudio.PlaySound3DAtTransform("sfx_WAV_introCave_growingCorruption", gameObject.transform);
        stoneErruption.Play();

        // The three steps are handed to Chain in this order. The move takes 1/speed seconds, so
        // speed 10 gives 0.1 s, and the fade then takes 1 s.
        StartCoroutine(
            this.Chain(
                Extensions.MoveLocal(transform, startPos, endPos, 1f * (1/speed)),
                FadeVariationVolume(activeSound.ActingVariation, 1f, 0f, 1f),
                Extensions.Action(() => 
                {
                    activeSound.ActingVariation.Stop();
                    // Volume is restored to full after stopping, so the variation starts at full
                    // volume if it is played again.
                    activeSound.ActingVariation.AdjustVolume(1f);
                    stoneErruption.Stop();
                    // Destroys only this component, not its GameObject.
                    Destroy(this);
                })));
    }

    public static IEnumerator FadeVariationVolume(SoundGroupVariation source, float start, float end, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        // A transitionTime of 0 gives 0/0 = NaN here, NaN < 1 is false, and the loop never runs.
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1f)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // Mathf.SmoothStep clamps its t. On the last pass, where percentage has reached 1 or
            // more, the volume lands exactly on end.
            source.AdjustVolume(Mathf.SmoothStep(start, end, percentage));

            yield return new WaitForEndOfFrame();
        }
    }
}
