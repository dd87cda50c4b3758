/*
 * Static helpers that return Unity coroutines, most of them animating a value from a start to an
 * end over time. The animated values are UI graphic and canvas group alpha, material floats,
 * colors and emission, ambient lighting, light intensity, camera field of view, audio volume, and
 * transform rotation, position and scale. Most fades follow one pattern: record an entry time,
 * compute elapsed time divided by transitionTime each frame, interpolate, and yield
 * WaitForEndOfFrame until that fraction reaches 1. The caller starts the returned IEnumerator with
 * StartCoroutine, except for FadeAlphaPingpong and FadeFOV, which start their routine on a
 * component of the camera. Some helpers use scaled Time.time and others unscaled time, while Wait,
 * Chain, Action and DelayedAction build delays and sequences out of such routines.
 */
using UnityEngine;
using System.Collections;
using System;
using WelviDex.Extensions;
using UnityEngine.UI;

public static class Extensions
{
    #region Color Transitions

    #region Camera

    /// <summary>
    /// Starts the ping-pong on a CoroutineStarter obtained through GetOrAddComponent on the camera.
    /// The camera only hosts the routine; the fade itself is drawn by ScreenFade's shared overlay.
    /// </summary>
    public static void FadeAlphaPingpong(this Camera camera, float start, float end, float transitionTime, float delay, Color firstColor, Color secondColor)
    {
        CoroutineStarter starter = camera.GetOrAddComponent<CoroutineStarter>();
        starter.StartCoroutine(DoFadePingpong(start, end, transitionTime, delay, firstColor, secondColor));
    }

    /// <summary>
    /// Fades the shared ScreenFade overlay from start to end in firstColor, waits transitionTime
    /// plus delay in scaled seconds, then fades from end back to start in secondColor. Example:
    /// transitionTime 1 and delay 0.5 start the return fade 1.5 s after the first one. The overlay
    /// fade runs on unscaled time, but this wait does not, so while Time.timeScale is 0 the return
    /// fade never begins.
    /// </summary>
    private static IEnumerator DoFadePingpong(float start, float end, float transitionTime, float delay, Color firstColor, Color secondColor)
    {
        ScreenFade.FadeAlpha(start, end, transitionTime, firstColor);
        yield return new WaitForSeconds(transitionTime + delay);

        ScreenFade.FadeAlpha(end, start, transitionTime, secondColor);
    }

    #endregion

    #region UI

    /// <summary>
    /// Lerp the alpha of a UI.Graphic element from start to end.
    /// </summary>
    /// <param name="graphic">The graphic element.</param>
    /// <param name="start">The start alpha.</param>
    /// <param name="end">The end alpha.</param>
    /// <param name="transitionTime">The transition time.</param>
    /// <param name="unscaled">If set to <c>true</c> use unscaled time (for pausing).</param>
    public static IEnumerator LerpFadeGraphic(Graphic graphic, float start, float end, float transitionTime, bool unscaled = false)
    {
        float enterTime = (unscaled) ? Time.unscaledTime : Time.time;
        // This is 0, because Time values do not change within a frame, so the loop runs at least
        // once for a positive transitionTime. With transitionTime 0, 0/0 gives NaN, NaN < 1 is
        // false, the loop is skipped, and the end color is set at once.
        float timeSinceStart = ((unscaled) ? Time.unscaledTime : Time.time) - enterTime;
        float percentage = timeSinceStart / transitionTime;

        // Only alpha is animated. RGB is read once here, so any other color change made to the
        // graphic during the fade is overwritten every frame.
        var startColor = new Color(graphic.color.r, graphic.color.g, graphic.color.b, start);
        var endColor = new Color(graphic.color.r, graphic.color.g, graphic.color.b, end);

        graphic.color = startColor;

        while (percentage < 1)
        {
            timeSinceStart = ((unscaled) ? Time.unscaledTime : Time.time) - enterTime;
            // Example: transitionTime 2 with 0.5 s elapsed gives 0.25. Color.Lerp clamps fractions
            // above 1, so the last pass already writes endColor.
            percentage = timeSinceStart / transitionTime;

            graphic.color = Color.Lerp(startColor, endColor, percentage);
            yield return new WaitForEndOfFrame();
        }

        graphic.color = endColor;
    }

    /// <summary>
    /// Smoothstep the alpha of a UI.Graphic element from start to end
    /// </summary>
    /// <param name="graphic">The graphic element.</param>
    /// <param name="start">The start alpha.</param>
    /// <param name="end">The end alpha.</param>
    /// <param name="transitionTime">The transition time.</param>
    public static IEnumerator SmoothstepFadeGraphic(Graphic graphic, float start, float end, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        var startColor = new Color(graphic.color.r, graphic.color.g, graphic.color.b, start);
        var endColor = new Color(graphic.color.r, graphic.color.g, graphic.color.b, end);

        graphic.color = startColor;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // SmoothStep eases the fraction, so 0.25 becomes 0.15625 and 0.5 stays 0.5, making the
            // change slow at both ends. Unlike LerpFadeGraphic, this fade always uses scaled time.
            graphic.color = Color.Lerp(startColor, endColor, Mathf.SmoothStep(0f, 1f, percentage));
            yield return new WaitForEndOfFrame();
        }

        graphic.color = endColor;
    }

    #endregion

    #region Material
    /// <summary>
    /// Does nothing when the material is null or lacks the named property. A delay approximately
    /// equal to zero skips the wait, so the start value is written in the same step the routine
    /// starts. The entry time is taken after the delay, so the delay is never counted into the
    /// transition.
    /// </summary>
    public static IEnumerator FadeMaterialFloat(this Material m, string property, float delay, float start, float end, float transitionTime)
    {
        if (m == null || !m.HasProperty(property))
            yield break;

        if (!Mathf.Approximately(delay, 0f))
        {
            yield return new WaitForSeconds(delay);
        }

        float enterTime = Time.time;
        float percentage = 0;

        m.SetFloat(property, start);

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            m.SetFloat(property, Mathf.Lerp(start, end, percentage));
            yield return new WaitForEndOfFrame();
        }

        m.SetFloat(property, end);
    }

    public static IEnumerator FadeMaterialAlpha(this Material m, string property, float delay, float start, float end, float transitionTime)
    {
        if (m == null || !m.HasProperty(property))
            yield break;

        if (!Mathf.Approximately(delay, 0f))
        {
            yield return new WaitForSeconds(delay);
        }

        float enterTime = Time.time;
        float percentage = 0;

        // The property's RGB is read once, after the delay, and reused each frame; only alpha is
        // interpolated.
        Color color = m.GetColor(property);
        color.a = start;
        m.SetColor(property, color);

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            color.a = Mathf.Lerp(start, end, percentage);
            m.SetColor(property, color);
            yield return new WaitForEndOfFrame();
        }

        color.a = end;
        m.SetColor(property, color);
    }

    /// <summary>
    /// Same steps as FadeMaterialFloat, but whole colors are interpolated, alpha included.
    /// </summary>
    public static IEnumerator FadeMaterialColor(Material m, string property, float delay, Color start, Color end, float transitionTime)
    {
        if (m == null || !m.HasProperty(property))
            yield break;

        if (!Mathf.Approximately(delay, 0f))
        {
            yield return new WaitForSeconds(delay);
        }

        float enterTime = Time.time;
        float percentage = 0;

        m.SetColor(property, start);

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            m.SetColor(property, Color.Lerp(start, end, percentage));
            yield return new WaitForEndOfFrame();
        }

        m.SetColor(property, end);
    }

    /// <summary>
    /// This is not an iterator; at call time it returns the overload below, with white as the base
    /// color.
    /// </summary>
    public static IEnumerator FadeMaterialEmission(this Material m, float start, float end, float transitionTime)
    {
        return FadeMaterialEmission(m, Color.white, start, end, transitionTime);
    }

    /// <summary>
    /// Enables the _EMISSION keyword that Unity's Standard shader checks, then scales c by the
    /// interpolated factor. Color times float scales all four channels without clamping. With c
    /// white, start 0 and end 2, halfway gives (1,1,1,1) and the end gives (2,2,2,2).
    /// </summary>
    public static IEnumerator FadeMaterialEmission(this Material m, Color c, float start, float end, float transitionTime)
    {
        string valueName = "_EmissionColor";

        float enterTime = Time.time;
        float percentage = 0;

        m.EnableKeyword("_EMISSION");
        m.SetColor(valueName, c * start);

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            float val = Mathf.Lerp(start, end, percentage);
            m.SetColor(valueName, c * val);

            yield return new WaitForEndOfFrame();
        }

        m.SetColor(valueName, c * end);
    }

    /// <summary>
    /// Interpolates between two full emission colors instead of scaling a single base color.
    /// </summary>
    public static IEnumerator FadeMaterialEmission(this Material m, Color start, Color end, float transitionTime)
    {
        string valueName = "_EmissionColor";

        float enterTime = Time.time;
        float percentage = 0;

        m.EnableKeyword("_EMISSION");
        m.SetColor(valueName, start);

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            var color = Color.Lerp(start, end, percentage);
            m.SetColor(valueName, color);

            yield return new WaitForEndOfFrame();
        }

        m.SetColor(valueName, end);
    }

    public static IEnumerator FadeMaterialEmission(this Material m, Color end, float transitionTime)
    {
        // Because this method is not an iterator, the current emission color is read when the
        // method is called, not when the returned routine is started.
        Color start = GetEmissionColor(m);

        return FadeMaterialEmission(m, start, end, transitionTime);
    }
    #endregion

    #region Lighting

    /// <summary>
    /// Exits without changes unless the scene's ambient mode is Flat. No write follows the loop;
    /// the last pass, with the fraction at or past 1, writes end because Color.Lerp clamps.
    /// </summary>
    public static IEnumerator FadeAmbientFlatColor(Color start, Color end, float transitionTime)
    {
        if (RenderSettings.ambientMode != UnityEngine.Rendering.AmbientMode.Flat)
        {
        	yield break;
        }

        float enterTime = Time.time;
        float percentage = 0;

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            Color cValue = Color.Lerp(start, end, percentage);
            RenderSettings.ambientLight = cValue;

            yield return new WaitForEndOfFrame();
        }
    }

    public static IEnumerator FadeAmbientTrilightColor(Color skyStart, Color skyEnd, 
        Color equatorStart, Color equatorEnd, Color groundStart, Color groundEnd,
        float transitionTime)
    {
        // Packs the six colors into two TriColor values and yields the overload's enumerator,
        // which Unity runs as a nested coroutine before this one ends. The Trilight mode check
        // happens inside that overload.
        yield return FadeAmbientTrilightColor(new TriColor(skyStart, equatorStart, groundStart), new TriColor(skyEnd, equatorEnd, groundEnd), transitionTime);
    }

    public static IEnumerator FadeAmbientTrilightColor(TriColor start, TriColor end, float transitionTime)
    {
        if (RenderSettings.ambientMode != UnityEngine.Rendering.AmbientMode.Trilight)
        {
        	yield break;
        }

        float enterTime = Time.time;
        float percentage = 0;

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // Primary, Secondary and Tertiary drive the sky, equator and ground colors
            // respectively.
            Color skyColor = Color.Lerp(start.Primary, end.Primary, percentage);
            Color equatorColor = Color.Lerp(start.Secondary, end.Secondary, percentage);
            Color groundColor = Color.Lerp(start.Tertiary, end.Tertiary, percentage);

            RenderSettings.ambientSkyColor = skyColor;
            RenderSettings.ambientEquatorColor = equatorColor;
            RenderSettings.ambientGroundColor = groundColor;

            yield return new WaitForEndOfFrame();
        }

        RenderSettings.ambientSkyColor = end.Primary;
        RenderSettings.ambientEquatorColor = end.Secondary;
        RenderSettings.ambientGroundColor = end.Tertiary;
    }

    public static IEnumerator FadeLightIntensity(this Light l, float start, float end, float transitionTime)
    {
        float enterTime = Time.time;
        float percentage = 0;

        while (percentage < 1)
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // SmoothStep clamps the fraction, so the final pass sets intensity to exactly end even
            // though no write follows the loop.
            float value = Mathf.SmoothStep(start, end, percentage);
            l.intensity = value;

            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region CanvasGroups

    /// <summary>
    /// Lerp the alpha of a UI.CanvasGroup from start to end.
    /// </summary>
    /// <param name="group">The group.</param>
    /// <param name="start">The start alpha.</param>
    /// <param name="end">The end alpha.</param>
    /// <param name="transitionTime">The transition time.</param>
    public static IEnumerator LerpFadeCanvasGroup(this CanvasGroup group, float start, float end, float transitionTime)
    {
        // Uses unscaled time, so canvas group fades keep running while Time.timeScale is 0.
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        group.alpha = start;

        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;

            group.alpha = Mathf.Lerp(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }

        group.alpha = end;
    }

    /// <summary>
    /// Smoothstep the alpha of a UI.CanvasGroup element from start to end
    /// </summary>
    /// <param name="group">The group.</param>
    /// <param name="start">The start alpha.</param>
    /// <param name="end">The end alpha.</param>
    /// <param name="transitionTime">The transition time.</param>
    public static IEnumerator SmoothstepFadeCanvasGroup(this CanvasGroup group, float start, float end, float transitionTime)
    {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        group.alpha = start;

        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;

            group.alpha = Mathf.SmoothStep(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }

        group.alpha = end;
    }
    #endregion
    #endregion


    #region FOV
    /// <summary>
    /// Runs the coroutine on the first MonoBehaviour that GetComponent finds on the camera's
    /// GameObject. Unlike FadeAlphaPingpong, nothing is added here, so a camera with no script only
    /// gets a log message.
    /// </summary>
    public static void FadeFOV(this Camera cam, float start, float end, float transitionTime, float delay = 0.0f)
    {
		MonoBehaviour mono = cam.GetComponent<MonoBehaviour>();
		if(mono == null)
		{
			WelviDex.Logger.Logger.Log("No MonoBehavior attached to the camera - can't start FOV lerp coroutine.");
			return;
		}
        mono.StartCoroutine(UpdateFOV(cam, start, end, transitionTime, delay));
    }

    public static IEnumerator UpdateFOV(Camera cam, float start, float end, float transitionTime, float delay)
    {
        // delay is compared exactly with 0. Any nonzero delay waits in scaled seconds before the
        // entry time is taken.
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }

        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        cam.fieldOfView = start;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // Mathf.Lerp clamps the fraction, so the last pass sets the field of view to end.
            cam.fieldOfView = Mathf.Lerp(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region Audio
    /// <summary>
    /// The first pass writes start, because no time has passed yet. With transitionTime 0, the NaN
    /// fraction skips the loop and the volume is left unchanged.
    /// </summary>
    public static IEnumerator FadeAudioSourceVolume(this AudioSource source, float start, float end, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            source.volume = Mathf.Lerp(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Runs on unscaled time, so it continues while paused. Each frame the interpolated value goes
    /// to SetFloat on MixerManager.instance.Mixer under the name param.
    /// </summary>
    public static IEnumerator FadeAudioMixerParam(string param, float start, float end, float transitionTime)
    {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;

            MixerManager.instance.Mixer.SetFloat(param, Mathf.Lerp(start, end, percentage));
            yield return new WaitForEndOfFrame();
        }
    }

    public static IEnumerator FadeAudioMixerVolume(string param, float start, float end, float transitionTime)
    {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;

            // start and end are interpolated first, and only the interpolated value passes through
            // AudioUtility.LinearToDecibel. Callers therefore give start and end in that method's
            // input units, not in the parameter's own units.
            MixerManager.instance.Mixer.SetFloat(param, AudioUtility.LinearToDecibel(Mathf.Lerp(start, end, percentage)));
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region Misc
    /// <summary>
    /// Each call allocates a new Texture2D and Sprite. The rect covers the whole 1x1 texture, and
    /// pivot Vector2.zero is its bottom-left corner.
    /// </summary>
    public static Sprite Get1x1Sprite(Color color)
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(1, 1, color);
        tex.Apply();
        var sprite = Sprite.Create(tex, new Rect(0f, 0f, 1f, 1f), Vector2.zero);
        return sprite;
    }

    /// <summary>
    /// Returns whether this integer is in array bounds, given the provided max.
    /// </summary>
    /// <param name="index">This index.</param>
    /// <param name="max">Count (not last index) of the array.</param>
    public static bool ValidAsIndex(this int index, int max)
    {
        return IndexIsValid(index, max);
    }

    /// <summary>
    /// Returns whether an index is in array bounds, given the provided max.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="max">Count (not last index) of the array.</param>
    public static bool IndexIsValid(int index, int max)
    {
        // Example: max 3 accepts 0, 1 and 2 and rejects -1 and 3. A max of 0 or less accepts no
        // index at all.
        return index >= 0 && index < max;
    }
    #endregion

    /// <summary>
    /// Lerps the rotation of the transform from start to end over transitionTime.
    /// </summary>
    /// <param name="t">The transform.</param>
    /// <param name="startRotation">The start rotation.</param>
    /// <param name="endRotation">The end rotation.</param>
    /// <param name="transitionTime">The transition time.</param>
    public static IEnumerator Rotate(this Transform t, Quaternion startRotation, Quaternion endRotation, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        t.rotation = startRotation;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // Quaternion.Slerp clamps the fraction to the 0 to 1 range, so passes after the time
            // is up hold endRotation.
            t.rotation = Quaternion.Slerp(startRotation, endRotation, percentage);
            yield return new WaitForEndOfFrame();
        }

        t.rotation = endRotation;
    }

    /// <summary>
    /// Lerps the local rotation of the transform from start to end over transitionTime.
    /// </summary>
    /// <param name="t">The transform.</param>
    /// <param name="startRotation">The start rotation.</param>
    /// <param name="endRotation">The end rotation.</param>
    /// <param name="transitionTime">The transition time.</param>
    public static IEnumerator RotateLocal(Transform t, Quaternion startRotation, Quaternion endRotation, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        t.localRotation = startRotation;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            t.localRotation = Quaternion.Slerp(startRotation, endRotation, percentage);
            yield return new WaitForEndOfFrame();
        }

        t.localRotation = endRotation;
    }

    /// <summary>
    /// Lerps the position of the transform from start to end over transitionTime.
    /// </summary>
    /// <param name="t">The transform.</param>
    /// <param name="startPosition">The start position.</param>
    /// <param name="endPosition">The end position.</param>
    /// <param name="transitionTime">The transition time.</param>
    public static IEnumerator Move(this Transform t, Vector3 startPosition, Vector3 endPosition, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        t.position = startPosition;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            t.position = Vector3.Lerp(startPosition, endPosition, percentage);
            yield return new WaitForEndOfFrame();
        }

        t.position = endPosition;
    }

    /// <summary>
    /// Lerps the local position of the transform from start to end over transitionTime.
    /// </summary>
    /// <param name="t">The transform.</param>
    /// <param name="startPosition">The start position.</param>
    /// <param name="endPosition">The end position.</param>
    /// <param name="transitionTime">The transition time.</param>
    public static IEnumerator MoveLocal(this Transform t, Vector3 startPosition, Vector3 endPosition, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        t.localPosition = startPosition;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            // localPosition is relative to the parent, so the motion moves with the parent if the
            // parent moves during the transition.
            t.localPosition = Vector3.Lerp(startPosition, endPosition, percentage);
            yield return new WaitForEndOfFrame();
        }

        t.localPosition = endPosition;
    }

    /// <summary>
    /// Unlike Move, there is no write before or after the loop. The first pass lands on startScale
    /// because no time has passed yet, and the last lands on endScale because Vector3.Lerp clamps.
    /// </summary>
    public static IEnumerator Scale(Transform t, Vector3 startScale, Vector3 endScale, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;

            t.localScale = Vector3.Lerp(startScale, endScale, percentage);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Calls action once per frame with the interpolated value. Example: min 0, max 10 and time 2
    /// pass 2.5 after 0.5 s. With time 0, the NaN fraction skips the loop and action is never
    /// called.
    /// </summary>
    public static IEnumerator LerpOverTime(float min, float max, float time, Action<float> action)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / time;

        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / time;

            action(Mathf.Lerp(min, max, percentage));

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Each pass waits for one end-of-frame point, the first being the end of the frame in which
    /// the routine was stepped. A frames value of 0 or less returns at once.
    /// </summary>
    public static IEnumerator WaitForFrames(int frames = 1)
    {
        int framesWaited = 0;
        while (framesWaited < frames)
        {
            yield return new WaitForEndOfFrame();
            ++framesWaited;
        }
    }

    /// <summary>
    /// Extension on float, for example 1.5f.Wait(). Zero ends the routine in the same step without
    /// waiting a frame. Any other value waits in scaled seconds, so the wait stalls while
    /// Time.timeScale is 0.
    /// </summary>
    public static IEnumerator Wait(this float seconds)
    {
        if (seconds == 0)
        {
        	yield break;
        }

        yield return new WaitForSeconds(seconds);
    }

    public static IEnumerator WaitUnscaled(float seconds)
    {
        if (seconds == 0)
        {
        	yield break;
        }

        float enterTime = Time.unscaledTime;

        // Polls unscaled time once per frame, so the wait ends even while paused. Example: seconds
        // 1 entered at time 10 resumes in the first frame whose unscaled time is at least 11. A
        // negative value ends on the first check.
        while (enterTime + seconds > Time.unscaledTime)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Allows you to chain together coroutines. The next one will not start until the first one has finished.
    /// </summary>
    /// <param name="behavior">The behavior.</param>
    /// <param name="routines">The routines.</param>
    public static IEnumerator Chain(this MonoBehaviour behavior, params IEnumerator[] routines)
    {
        // Steps each routine by hand and forwards every yielded value, so Unity still honours
        // WaitForSeconds, nested IEnumerators and other yield instructions from inner routines.
        // The next routine starts only after MoveNext returns false, and an empty list finishes at
        // once.
        foreach (IEnumerator e in routines)
        {
            while (e.MoveNext())
            {
                yield return e.Current;
            }
        }
    }

    /// <summary>
    /// Runs action on the routine's first step, then yields one frame. Inside Chain, this places a
    /// callback between routines and makes the next routine begin on a later frame.
    /// </summary>
    public static IEnumerator Action(Action action)
    {
        action();
        yield return null;
    }

    /// <summary>
    /// With delay exactly 0, the action runs on the first step, inside the StartCoroutine call,
    /// with no frame wait. Otherwise it runs after a scaled-time wait.
    /// </summary>
    public static IEnumerator DelayedAction(this float delay, Action action)
    {
        if (delay != 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        action();
    }

    /// <summary>
    /// Same as the float overload, except that args is captured when this method is called and
    /// passed to action.
    /// </summary>
    public static IEnumerator DelayedAction<T>(float delay, Action<T> action, T args)
    {
        if (delay != 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        action(args);
    }

    /// <summary>
    /// Sets the emission color immediately, with no transition, after enabling the keyword that
    /// makes shaders which check it use emission.
    /// </summary>
    public static void SetEmission(this Material m, Color color)
    {
        m.EnableKeyword("_EMISSION");
        m.SetColor("_EmissionColor", color);
    }

    /// <summary>
    /// Supplies the start color for the FadeMaterialEmission overload that takes only an end color.
    /// </summary>
    public static Color GetEmissionColor(this Material m)
    {
        return m.GetColor("_EmissionColor");
    }
}
