/*
 * Shows and hides a back-button panel by fading its canvas group and sliding it relative to its
 * anchored starting position, depending on whether a chosen navigatable is on the screen stack.
 * Awake records that origin, subscribes to the stack's show and hide events and snaps the panel
 * hidden. Start also hooks the after-resume event of the system, in-game and lite pausables, so
 * the panel hides after a resume. Show and Hide stop the previous transition routine, then start
 * fade and move coroutines together. isHidden holds the target state, so repeated events don't
 * restart a transition. OnDestroy removes the subscriptions again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Interface;
using UnityEngine;

public class MenuBackButtonContainer : MonoBehaviour
{
    [SerializeField]
    private ScreenStack screenStack = default;

    [SerializeField]
    private Navigatable dependentNavigatable = default;

    [SerializeField]
    private CanvasGroup canvasGroup = default;

    [SerializeField]
    private Vector2 onShowMoveDirection = default;

    [SerializeField]
    private Vector2 onHideMoveDirection = default;

    private RectTransform rectTransform;

    /// <summary>
    /// Cached on first access, so Awake can read the origin before anything else needs the
    /// transform.
    /// </summary>
    private RectTransform RectTransform
    {
        get
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }
            return rectTransform;
        }
    }

    /// <summary>
    /// Anchored position captured in Awake. Show slides in to it, Hide slides away from it, and
    /// InstantHide offsets it by the hide direction.
    /// </summary>
    private Vector2 origin;

    private Coroutine transitionRoutine;
    /// <summary>
    /// Target state of the last transition, checked by every handler so Show and Hide only run on a
    /// real change.
    /// </summary>
    private bool isHidden;

    private void Start()
    {
        // Subscriptions happen only if the pause handler is already initialised when Start runs. A
        // pause type without a registered pausable is skipped.
        if (PauseHandler.Initialized)
		{
			IPausable pausableSystem;
			if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.System, out pausableSystem))
			{
				pausableSystem.OnAfterResume += OnResume;
			}
			if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.Ingame, out pausableSystem))
			{
				pausableSystem.OnAfterResume += OnResume;
			}
			if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.Lite, out pausableSystem))
			{
				pausableSystem.OnAfterResume += OnResume;
			}
		}
    }

    /// <summary>
    /// After any resume a visible panel is hidden, even if the dependent navigatable is still on
    /// the stack.
    /// </summary>
    private void OnResume()
    {
        if (!isHidden)
        {
            Hide();
        }
    }

    private void Awake()
    {
        origin = RectTransform.anchoredPosition;

        // Stack events are hooked only when both references are set, because both handlers query
        // the stack for dependentNavigatable.
        if (screenStack != null && dependentNavigatable != null)
        {
            screenStack.OnShowNavigatable += OnScreenStackShowNavigatable;
            screenStack.OnHideNavigatable += OnScreenStackHideNavigatable;
        }
        // Starts hidden, so the first show event fades it in.
        InstantHide();
    }

    private void OnDestroy()
    {
        if (screenStack != null)
        {
            screenStack.OnShowNavigatable -= OnScreenStackShowNavigatable;
            screenStack.OnHideNavigatable -= OnScreenStackHideNavigatable;
        }

        // Mirrors Start's subscriptions. Instance is also checked before it is used.
        if (PauseHandler.Initialized && PauseHandler.Instance != null)
        {
            IPausable pausableSystem;
            if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.System, out pausableSystem))
            {
                pausableSystem.OnAfterResume -= OnResume;
            }
            if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.Ingame, out pausableSystem))
            {
                pausableSystem.OnAfterResume -= OnResume;
            }
            if (PauseHandler.Instance.GetPausable(PauseHandler.PauseType.Lite, out pausableSystem))
            {
                pausableSystem.OnAfterResume -= OnResume;
            }
        }
    }

    private void OnScreenStackShowNavigatable(Navigatable navigatable)
    {
        // The shown navigatable itself is ignored. All that matters is whether
        // dependentNavigatable is now on the stack.
        if (screenStack.Contains(dependentNavigatable) && isHidden)
        {
            Show();
        }
    }

    private void OnScreenStackHideNavigatable(Navigatable navigatable)
    {
        // Hides only once dependentNavigatable has left the stack, whichever navigatable was
        // hidden.
        if (!screenStack.Contains(dependentNavigatable) && !isHidden)
        {
            Hide();
        }
    }

    private void Show()
    {
        if (transitionRoutine != null)
        {
            StopCoroutine(transitionRoutine);
        }

        // Fade and slide share a 0.25 s duration in unscaled time, so they also run while game
        // time is paused.
        float time = 0.25f;
        transitionRoutine = StartCoroutine(this.Chain(new IEnumerator[]{
            Extensions.Action(() =>
            {
                StartCoroutine(FadeAlpha(canvasGroup, 0f, 1f, time));
                if (onShowMoveDirection != Vector2.zero)
                {
                    // Starts offset against the show direction and moves back to the origin. For
                    // example, origin (0,0) with direction (100,0) slides from (-100,0) to (0,0).
                    Vector2 slideInPos = origin - onShowMoveDirection;
                    StartCoroutine(Move(RectTransform, slideInPos, origin, time));
                }
            })
        }));

        isHidden = false;
    }

    private void Hide()
    {
        if (transitionRoutine != null)
        {
            StopCoroutine(transitionRoutine);
        }

        float time = 0.25f;
        transitionRoutine = StartCoroutine(this.Chain(new IEnumerator[]{
            Extensions.Action(() =>
            {
                StartCoroutine(FadeAlpha(canvasGroup, 1f, 0f, time));
                if (onHideMoveDirection != Vector2.zero)
                {
                    // Slides from the origin outward by the hide direction, ending where
                    // InstantHide places the panel.
                    Vector2 slideOutPos = origin + onHideMoveDirection;
                    StartCoroutine(Move(RectTransform, origin, slideOutPos, time));
                }
            }),
        }));

        isHidden = true;
    }

    private void InstantHide()
    {
        // No animation: jumps straight to the hidden offset with alpha 0.
        RectTransform.anchoredPosition = origin + onHideMoveDirection;
        canvasGroup.alpha = 0f;
        isHidden = true;
    }

    protected IEnumerator Move(RectTransform rt, Vector2 startPos, Vector2 endPos, float transitionTime)
    {
        // Percentage starts at 0, so the loop always runs at least once. Each frame eases the
        // position with SmoothStep, which clamps its input, so the last frame lands on endPos.
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;
        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;
            rt.anchoredPosition = Vector2.Lerp(startPos, endPos, Mathf.SmoothStep(0, 1, percentage));
            yield return new WaitForEndOfFrame();
        }
    }

    protected IEnumerator FadeAlpha(CanvasGroup group, float startAlpha, float endAlpha, float transitionTime)
    {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;
        while (percentage < 1)
        {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;
            // Mathf.Lerp clamps percentage, so the last frame lands exactly on endAlpha. For
            // example, 0.3 s into a 0.25 s fade gives 1.2, which clamps to 1.
            group.alpha = Mathf.Lerp(startAlpha, endAlpha, percentage);
            yield return new WaitForEndOfFrame();
        }
    }
}
