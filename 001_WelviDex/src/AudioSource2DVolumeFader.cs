/*
 * Sets the AudioSource volume each frame from its custom rolloff curve.
 */
using UnityEngine;

public class AudioSource2DVolumeFader : AudioSourceFader
{
    void Update()
    {
        float dist = Vector3.Distance(transform.position, AudioListener.transform.position);
        // Example: minDistance 1, maxDistance 21 and distance 11 give (11 - 1) / 21 ≈ 0.48. The
        // offset is divided by maxDistance alone.
        float distN = Mathf.Clamp01((dist - AudioSource.minDistance) / AudioSource.maxDistance);
        AnimationCurve curve = AudioSource.GetCustomCurve( AudioSourceCurveType.CustomRolloff );
        AudioSource.volume = curve.Evaluate(distN);
    }
}
