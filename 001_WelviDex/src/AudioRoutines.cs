/*
 * Three coroutines ramp a value linearly from start to end over transitionTime seconds, writing
 * once per step and then yielding: an AudioSource volume on scaled time, or a named AudioMixer
 * parameter on unscaled time, set as given or converted from a linear level to decibels. Whoever
 * drives the enumerator must keep stepping it until it ends.
 */
using System.Collections.Generic;

using UnityEngine;

public static class AudioRoutines
{
    public static IEnumerator<float> FadeAudioSourceVolume(AudioSource source, float start, float end, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;
        
        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // Mathf.Lerp clamps t to 0..1, so the final pass, where percentage has passed 1,
            // writes exactly end; with start 0, end 1 and transitionTime 2, one second in gives
            // 0.5.
            source.volume = Mathf.Lerp(start, end, percentage);

            yield return 0;
        }
    }

    public static IEnumerator<float> FadeAudioMixerParam(UnityEngine.Audio.AudioMixer mixer, string param, float start, float end, float transitionTime)
    {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;

            mixer.SetFloat(param, Mathf.Lerp(start, end, percentage));
            yield return 0;
        }
    }

    public static IEnumerator<float> FadeAudioMixerVolume(UnityEngine.Audio.AudioMixer mixer, string param, float start, float end, float transitionTime)
    {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;

            mixer.SetFloat(param, AudioUtility.LinearToDecibel(Mathf.Lerp(start, end, percentage)));
            yield return 1f;
        }
    }
}
