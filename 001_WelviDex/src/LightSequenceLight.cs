/*
 * Animates one light's emission colour to show the state of a sequence step: default, next,
 * completed, failed or succeeded. Each state applies a configured colour and fade time. Next first
 * fades to a start colour and then pulses between two colours with no end. The fail and success
 * states play their setting, wait its fade time, and then switch to default or next. Only one
 * emission animation is kept in the coroutine field, and each new setting stops the previous one
 * before starting.
 */
using System.Collections;
using UnityEngine;

public class LightSequenceLight : MonoBehaviour
{
    [SerializeField] private RendererMaterial rendererMaterial;

    [SerializeField] private StepSetting defaultSetting;
    [SerializeField] private PulsingStepSetting nextSetting;
    [SerializeField] private StepSetting completedSetting;
    [SerializeField] private StepSetting failSetting;
    [SerializeField] private StepSetting successSetting;


    /// <summary>
    /// Handle of the emission animation currently driving the material. Stopping it before starting
    /// another keeps two fades, or a fade and a pulse, from fighting over the colour.
    /// </summary>
    private Coroutine coroutine;

    public void Default()
    {
        ApplySetting(defaultSetting);
    }


    public void Next()
    {
        ApplyPulsing(nextSetting);
    }

    public void Complete()
    {
        ApplySetting(completedSetting);
    }

    public void Success()
    {
        // The chain itself is not stored in coroutine, so a later setting does not cancel it. When
        // its steps run, they still replace whatever animation is active at that moment.
        StartCoroutine(Extensions.Chain(this, new []
        {
            Extensions.Action(() => ApplySetting(successSetting)),
            Extensions.Wait(successSetting.FadeTime),
            Extensions.Action(Default)
        }));
    }

    public void FailThenDefault()
    {
        StartCoroutine(Extensions.Chain(this, new[]
        {
            Extensions.Action(() => ApplySetting(failSetting)),
            Extensions.Wait(failSetting.FadeTime),
            Extensions.Action(Default)
        }));
    }

    public void FailThenNext()
    {
        StartCoroutine(Extensions.Chain(this, new[]
        {
            Extensions.Action(() => ApplySetting(failSetting)),
            Extensions.Wait(failSetting.FadeTime),
            Extensions.Action(Next)
        }));
    }

    private void ApplySetting(StepSetting setting)
    {
        var m = rendererMaterial.GetMaterial();
        // Without a material the call does nothing, and the previous animation keeps running.
        if (m != null)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = StartCoroutine(m.FadeMaterialEmission(setting.Color, setting.FadeTime));
        }
    }

    private void ApplyPulsing(PulsingStepSetting setting)
    {
        var m = rendererMaterial.GetMaterial();
        if (m != null)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = StartCoroutine(Extensions.Chain(this, new IEnumerator[]
            {
                m.FadeMaterialEmission(setting.ColorFrom, setting.FadeTime),
                PulsateEmission(m, setting.ColorFrom, setting.ColorTo, setting.PulseCurve)
            }));
        }
    }

    private IEnumerator PulsateEmission(Material m, Color from, Color to, AnimationCurve pulseCurve)
    {
        var enterTime = Time.time;

        while (true)
        {
            var timeSinceStart = Time.time - enterTime;
            // The curve is sampled at elapsed seconds, so its keys and post-wrap mode set the
            // pulse period. The loop has no exit and runs until stopped.
            m.SetEmission(Color.Lerp(from, to, pulseCurve.Evaluate(timeSinceStart)));
            yield return new WaitForEndOfFrame();            
        }
        
    }

    [System.Serializable]
    private struct PulsingStepSetting
    {
        /// <summary>
        /// Both colours use the HDR picker without alpha, with brightness up to 8.
        /// </summary>
        [SerializeField][ColorUsage(false, true, 0, 8, 0.125f, 3)] private Color colorFrom;
        [SerializeField][ColorUsage(false, true, 0, 8, 0.125f, 3)] private Color colorTo;
        [SerializeField] private float fadeTime;
        [SerializeField] private AnimationCurve pulseCurve;

        public float FadeTime
        {
            get { return fadeTime; }
        }

        public Color ColorFrom
        {
            get { return colorFrom; }
        }

        public Color ColorTo
        {
            get { return colorTo; }
        }

        public AnimationCurve PulseCurve
        {
            get { return pulseCurve; }
        }
    }

    [System.Serializable]
    private struct StepSetting
    {
        [SerializeField][ColorUsage(false, true, 0, 8, 0.125f, 3)] private Color color;
        [SerializeField] private float fadeTime;

        public Color Color
        {
            get { return color; }
        }

        public float FadeTime
        {
            get { return fadeTime; }
        }
    }
}
