/*
 * Drives a mixer parameter from how far this object is from the listener. Inside the source's max
 * distance, distance becomes a 0–1 falloff that can be inverted, is shaped by the source's custom
 * rolloff curve, and is written in decibels. Update does nothing until Start has fetched the
 * mixer.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioSourceMixerFader : AudioSourceFader
{
    [SerializeField] string volumeParamName;
    [SerializeField] bool invert;

    AudioMixer mixer;

    // Use this for initialization
    void Start ()
    {
        mixer = MixerManager.instance.Mixer;
    }

    // Update is called once per frame
    void Update()
    {
        if (string.IsNullOrEmpty(volumeParamName) || mixer == null)
            return;

        float distance = Vector3.Distance(transform.position, AudioListener.transform.position);

        if (distance <= AudioSource.maxDistance)
        {
            // With min 2, max 12 and distance 7, the falloff is (7-2)/12 ≈ 0.42, or 0.58 when
            // inverted. Beyond max distance the parameter keeps its last value.
            float fallOffFactor = Mathf.Clamp01((distance - AudioSource.minDistance) / AudioSource.maxDistance);

            AnimationCurve volumeCurve = AudioSource.GetCustomCurve(AudioSourceCurveType.CustomRolloff);
            float volume = invert ? 1 - fallOffFactor : fallOffFactor;
            mixer.SetFloat(volumeParamName, AudioUtility.LinearToDecibel(volumeCurve.Evaluate(volume)));
        }
    }
}
