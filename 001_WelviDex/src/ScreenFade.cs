using UnityEngine;
using System.Collections;
using WelviDex.Extensions;
using UnityEngine.UI;

public class ScreenFade
{
    private static ScreenFade defaultFade;

    private ScreenFade(string name, bool persistent, int depth = 10)
    {
        // Outside play mode no objects are made, and every property stays null.
        if (!Application.isPlaying)
        {
            return;
        }

        CameraCanvas = new GameObject(name);
        if (persistent)
        {
            GameObject.DontDestroyOnLoad(CameraCanvas);
        }

        FadeCanvas = CameraCanvas.AddComponent<Canvas>();
        // An overlay canvas draws over all camera output; a higher sortingOrder draws over other
        // overlay canvases.
        FadeCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
        FadeCanvas.sortingOrder = depth;

        CameraOverlayObject = new GameObject("Overlay");
        CameraOverlayObject.transform.SetParent(CameraCanvas.transform, false);
        CameraOverlayImage = CameraOverlayObject.GetOrAddComponent<Image>();
        // A white sprite lets the Image colour alone set the overlay's tint and alpha.
        CameraOverlayImage.sprite = Get1x1Sprite(Color.white);
        // Clear at the start, so the screen is not covered until a fade is run.
        CameraOverlayImage.color = Color.clear;
    }

    /// <summary>
    /// Gets the default fade effect. This class will automatically reposition when the window is resized.
    /// </summary>
    /// <value>The default fade.</value>
    private static ScreenFade DefaultFade
    {
        get
        {
            if (defaultFade == null)
            {
                defaultFade = Create("__CameraOverlay", true);
            }

            return defaultFade;
        }
    }

    /// <summary>
    /// Fades the alpha of the default fade effect from 'start' to 'end'.
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    /// <param name="transitionTime">Transition time.</param>
    public static ScreenFade FadeAlpha(float start, float end, float transitionTime)
    {
        DefaultFade.Fade(start, end, transitionTime);
        return DefaultFade;
    }

    public static ScreenFade FadeAlpha(float start, float end, float transitionTime, Color color)
    {
        DefaultFade.Fade(start, end, transitionTime, color);
        return DefaultFade;
    }

    public static bool MainFadeIsFaded()
    {
        return DefaultFade.IsFaded;
    }

    /// <summary>
    /// Causes screen effect to no longer be destroyed when changing levels. Useful for persistent UI.
    /// 
    /// This overload is more useful if you want to create a custom ScreenFade effect at a particular depth.
    /// </summary>
    public static ScreenFade Create(string name, bool persistent, int depth = 10)
    {
        return new ScreenFade(name, persistent, depth);
    }

    public static ScreenFade Create(string name)
    {
        return Create(name, false, 10);
    }

    public static ScreenFade Create(string name, int depth)
    {
        return Create(name, false, depth);
    }

    private GameObject CameraCanvas { get; set; }
    private GameObject CameraOverlayObject { get; set; }
    private Image CameraOverlayImage { get; set; }
    private Canvas FadeCanvas { get; set; }
    private Coroutine fadeRoutine;

    /// <summary>
    /// Get whether the screen is in a faded state (greater than alpha 0)
    /// </summary>
    public bool IsFaded
    {
        // True for any alpha above 0, even a faint tint.
        get { return CameraOverlayImage.color.a > 0; }
    }

    /// <summary>
    /// Get whether the screen is fully faded (eq to alpha 1)
    /// </summary>
    public bool IsFullyFaded
    {
        get { return CameraOverlayImage.color.a >= 1; }
    }

    public Graphic Graphic { get { return CameraOverlayImage; } }

    /// <summary>
    /// Destroy the canvas and attached camera overlay
    /// </summary>
    public void Destroy()
    {
        GameObject.Destroy(CameraCanvas);
    }

    private Sprite Get1x1Sprite(Color color)
    {
        Texture2D tex = new Texture2D(1, 1);
        tex.SetPixel(1, 1, color);
        tex.Apply();
        var sprite = Sprite.Create(tex, new Rect(0f, 0f, 1f, 1f), Vector2.zero);
        return sprite;
    }

    /// <summary>
    /// Sets the depth of the screen effect.
    /// </summary>
    public void SetDepth(int depth)
    {
        FadeCanvas.sortingOrder = depth;
    }

    /// <summary>
    /// Fades the alpha of this instance's overlay from start to end over the time specified using the color provided by this instance.
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    /// <param name="transitionTime">Transition time.</param>
    public Graphic Fade(float start, float end, float transitionTime)
    {
        // Uses the overlay's current RGB; only alpha is animated.
        return Fade(start, end, transitionTime, CameraOverlayImage.color);
    }

    /// <summary>
    /// Fades the alpha of this instance's overlay from start to end over the time specified using the provided color.
    /// </summary>
    public Graphic Fade(float start, float end, float transitionTime, Color color)
    {
        Color newC = new Color(color.r, color.g, color.b, start);
        CameraOverlayImage.color = newC;

        var rectTransform = CameraOverlayImage.GetComponent<RectTransform>();
        // Stretches the overlay to the canvas on every fade, so it covers the whole screen at any
        // resolution.
        rectTransform.anchorMin = new Vector2(0.0f, 0.0f);
        rectTransform.anchorMax = new Vector2(1.0f, 1.0f);
        rectTransform.anchoredPosition = new Vector2(0.0f, 0.0f);

        if (fadeRoutine != null)
        {
            CameraOverlayImage.StopCoroutine(fadeRoutine);
            fadeRoutine = null;
        }

        // A time of 0 sets the end alpha right away rather than starting a coroutine.
        if (transitionTime == 0)
        {
            newC.a = end;
            CameraOverlayImage.color = newC;
        }
        else
        {
            // The coroutine runs on the overlay Image and uses unscaled time, so the fade runs
            // during a pause but stops if the overlay is disabled or destroyed.
            fadeRoutine = CameraOverlayImage.StartCoroutine(Fade(CameraOverlayImage, start, end, transitionTime, true));
        }

        return CameraOverlayImage;
    }

    private IEnumerator Fade(Graphic graphic, float start, float end, float transitionTime, bool unscaled = false)
    {
        float enterTime = (unscaled) ? Time.unscaledTime : Time.time;
        float timeSinceStart = ((unscaled) ? Time.unscaledTime : Time.time) - enterTime;
        float percentage = timeSinceStart / transitionTime;

        var startColor = new Color(graphic.color.r, graphic.color.g, graphic.color.b, start);
        var endColor = new Color(graphic.color.r, graphic.color.g, graphic.color.b, end);

        graphic.color = startColor;

        while (percentage < 1)
        {
            timeSinceStart = ((unscaled) ? Time.unscaledTime : Time.time) - enterTime;
            percentage = timeSinceStart / transitionTime;

            graphic.color = Color.Lerp(startColor, endColor, percentage);
            yield return new WaitForEndOfFrame();
        }

        graphic.color = endColor;
    }
}
