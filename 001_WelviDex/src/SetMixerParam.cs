/*
 * Moves a set of exposed AudioMixer parameters toward configured values over lerpTime seconds.
 * This happens either when a Player enters this trigger or once at Start, depending on
 * OnForOnTriggerOffForOnLevelLoaded.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Audio;

using MovementEffects;

public class SetMixerParam : MonoBehaviour
{
    [SerializeField] private AudioMixer mixer;

    /// <summary>
    /// The two lists are paired by index: paramValues[i] is the target for paramNames[i].
    /// </summary>
    [SerializeField] private List<string> paramNames = new List<string>();
    [SerializeField] private List<float> paramValues = new List<float>();

    [SerializeField] private float lerpTime = 1;

    /// <summary>
    /// True applies the values on player trigger entry; false applies them once in Start.
    /// </summary>
    [SerializeField] private bool OnForOnTriggerOffForOnLevelLoaded = true;

    private void Start()
    {
        if (!OnForOnTriggerOffForOnLevelLoaded)
            SetMixerParameter();
    }

    private void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        if (OnForOnTriggerOffForOnLevelLoaded)
        {
            Player player = col.GetComponent<Player>();
            if (player != null && mixer != null)
            {
                SetMixerParameter();
            }
        }
    }

    private void SetMixerParameter()
    {
        for (int i = 0; i < paramNames.Count; i++)
        {
            // Each parameter gets its own coroutine through the static Timing.RunCoroutine, so all
            // of them move in parallel.
            Timing.RunCoroutine(SetMixerParamOverTime(paramNames[i], paramValues[i], lerpTime));
        }
    }

    IEnumerator<float> SetMixerParamOverTime(string paramName, float paramValue, float time)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / lerpTime;
        float startValue = 0;
        // The lerp starts from the mixer's current value, so a second entry continues from
        // wherever the parameter is.
        mixer.GetFloat(paramName, out startValue);

        // A zero time, or a value already at the target, is set at once.
        if (time == 0 || paramValue == startValue)
        {
            mixer.SetFloat(paramName, paramValue);
            yield break;
        }

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / time;

            // Example: going from -10 to 0 over 2 seconds, after 0.5 seconds percentage is 0.25
            // and the value is -7.5.
            float currentValue = Mathf.Lerp(startValue, paramValue, percentage);

            mixer.SetFloat(paramName, currentValue);

            yield return 0;
        }

        // Mathf.Lerp clamps percentage at 1, and this final set lands exactly on the target.
        mixer.SetFloat(paramName, paramValue);
    }
}
