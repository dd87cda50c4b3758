using System;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    [SerializeField]
    private LoadingBar loadingBar;
    [SerializeField]
    private CanvasGroup canvasGroup;

    /// <summary>
    /// Gets the current loading screen instance.
    /// </summary>
    /// <value>The current loading screen.</value>
    public static LoadingScreen Current { get; private set; }
    /// <summary>
    /// Gets a value indicating whether this <see cref="LoadingScreen"/> is on a loading screen.
    /// If this flag is set to false, behaviours should finish their execution. Therefore, use this flag as an exit condition in
    /// coroutines waiting for data to be loaded.
    /// </summary>
    /// <value><c>true</c> if is on loading screen; otherwise, <c>false</c>.</value>
    public static bool IsOnLoadingScreen { get; private set; }

    private void Awake()
    {
        // The most recently awakened instance becomes Current.
        Current = this;
        IsOnLoadingScreen = true;
    }

    /// <summary>
    /// On start we make sure this game object is not getting destroyed when replacing scenes,
    /// and create a temporary audio listener if a disabled one is found.
    /// </summary>
    private void Start()
    {
        IsOnLoadingScreen = true;
        // Survives scene replacement until InstantHide destroys it.
        DontDestroyOnLoad(gameObject);
        AudioListener[] listeners = FindObjectsOfType<AudioListener>();
        // Creates at most one temporary listener, and only when some listener in the scene is
        // disabled. The temporary one is not kept across loads.
        foreach (AudioListener audioListener in listeners)
        {
            if (!audioListener.enabled)
            {
                CreateTemporary();
                break;
            }
        }
    }

    private void CreateTemporary()
    {
        GameObject tempListener = new GameObject("[Temporary] AudioListener");
        tempListener.AddComponent<AudioListener>();
    }

    /// <summary>
    /// Instantly hide without waiting.
    /// </summary>
    public void InstantHide()
    {
        // The flag is cleared before Destroy, so coroutines using it as an exit condition stop on
        // their next check.
        GC.Collect();
        IsOnLoadingScreen = false;
        Destroy(gameObject);
    }

    /// <summary>
    /// Fades the loading screen out and destroys it afterwards.
    /// </summary>
    /// <returns>IEnumerator.</returns>
    public IEnumerator<float> Hide()
    {
        // Fades from opaque to invisible over 2 seconds, then destroys the screen.
        IEnumerator<float> routine = Timing.RunCoroutine(SmoothstepFadeCanvasGroup(canvasGroup, 1f, 0f, 2f));
        yield return Timing.WaitUntilDone(routine);
        InstantHide();
    }

    public IEnumerator<float> SmoothstepFadeCanvasGroup(CanvasGroup group, float start, float end, float transitionTime)
    {
        // Driven by Time.time, so the fade follows timeScale and stalls at 0. After 0.5 of 2 s, t
        // = 0.25, SmoothStep gives 0.156, and alpha is about 0.844. A zero transitionTime gives
        // NaN, skips the loop, and sets the end alpha at once.
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;
        group.alpha = start;

        while (percentage < 1f)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / transitionTime;
            group.alpha = Mathf.SmoothStep(start, end, percentage);
            yield return 0f;
        }
        // Sets the exact end value, since the last loop step may stop short of or overshoot
        // percentage 1.
        group.alpha = end;
    }
}
