/*
 * Polls each frame until the system initializer, loading bar and preload screen are all done, then
 * runs one transition: wait 0.5 s, fade the canvas group from 1 to 0 over 2 s, then have the
 * Teleporter load "splashScreen". isTransitioning is set first in Transition, which keeps Update
 * from starting the chain twice.
 */
using System;
using System.Collections;
using UnityEngine;

public class Preloader : MonoBehaviour
{

    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private LoadingBar loadingBar;
    [SerializeField]
    private SysInit systemInitializer;

    [SerializeField]
    private PreloadScreen preloadScreen;


    private bool isTransitioning;

    private void Start()
    {
        Time.timeScale = 1;
    }

    private void Update()
    {
        if ( systemInitializer.Initialized && loadingBar.IsDone && preloadScreen.IsDone && !isTransitioning)
        {
            Transition();
        }
    }

    private void Transition()
    {
        isTransitioning = true;
        StartCoroutine(this.Chain(
            Extensions.Wait(.5f),
            LerpFadeCanvasGroup(canvasGroup, 1f, 0f, 2f),
            Extensions.Action(() =>
            {
                Singleton<Teleporter>.Instance.LoadLevel("splashScreen", false, 2.25f);
            })
            ));
    }

    private IEnumerator LerpFadeCanvasGroup(CanvasGroup group, float start, float end, float transitionTime)
    {
        float enterTime = Time.time;
        float timeSinceStart = Time.time - enterTime;
        float percentage = timeSinceStart / transitionTime;

        group.alpha = start;

        while (percentage < 1f)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = (timeSinceStart) / transitionTime;

            // Alpha follows elapsed time divided by transitionTime; with start 1, end 0 and 2 s, a
            // frame 1 s in gives alpha 0.5.
            group.alpha = Mathf.Lerp(start, end, percentage);
            yield return new WaitForEndOfFrame();
        }
        group.alpha = end;
    }
}
