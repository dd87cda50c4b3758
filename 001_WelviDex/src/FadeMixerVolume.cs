/*
 * Starts a coroutine that fades the named mixer parameter from start to end over Duration seconds
 * whenever FadeMixer is called.
 */
using WelviDex;
using UnityEngine;
using UnityEngine.Audio;

public class FadeMixerVolume : MonoBehaviour {
    [SerializeField]
    [HelpBox("Start and End are decibels converted to linear space. \nUnity minimum is 0.0001 \nUnity default is 1\nUnity maximum is 10", HelpBoxAttribute.HelpBoxType.Info)]
    private AudioMixer audioMixer;
    [SerializeField]
    private string parameterName;
    [SerializeField]
    private float start;
    [SerializeField]
    private float end;
    [SerializeField]
    private float Duration;

    /// <summary>
    /// Each call starts a new coroutine without stopping one still running, and the fade ends early
    /// if this GameObject is deactivated.
    /// </summary>
    public void FadeMixer() {
        StartCoroutine(Extensions.FadeAudioMixerVolume(parameterName, start, end, Duration));
    }
}
