/*
 * Shows and hides a UI element. Show fades its CanvasGroup from 0 to 1 over showTime and, if
 * showDirection is non-zero, slides it from origin minus showDirection to origin. Hide fades it
 * from 1 to 0 over hideTime and, if hideDirection is non-zero, slides it from origin to origin
 * plus hideDirection. isShowing turns a repeated Show or Hide into a no-op, and the coroutine
 * handles are kept for the protected stop methods.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(RectTransform), typeof(CanvasGroup))]
public class AnimatedGUIElement : MonoBehaviour {
    [SerializeField]
    protected float showTime = 1.0f;

    [SerializeField]
    protected float hideTime = 1.0f;

    [SerializeField]
    protected Vector2 showDirection;

    [SerializeField]
    protected Vector2 hideDirection;

    /// <summary>
    /// Captured in Awake; every slide is measured from this position.
    /// </summary>
    protected Vector2 origin;
    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    protected bool isShowing = false;

    private Coroutine showAlphaRoutine;
    private Coroutine showMoveRoutine;

    private Coroutine hideAlphaRoutine;
    private Coroutine hideMoveRoutine;

    /// <summary>
    /// Cached on first use, so it can be used before Awake has run; RequireComponent keeps the
    /// component present.
    /// </summary>
    public RectTransform RectTransform {
        get {
            if (this.rectTransform == null) {
                this.rectTransform = this.GetComponent<RectTransform>();
            }

            return this.rectTransform;
        }
    }

    public CanvasGroup CanvasGroup {
        get {
            if (this.canvasGroup == null) {
                this.canvasGroup = this.GetComponent<CanvasGroup>();
            }

            return this.canvasGroup;
        }
    }

    protected virtual void Awake() {
        this.origin = this.RectTransform.anchoredPosition;
    }

    public virtual void Show() {
        if (this.isShowing) {
            return;
        }

        this.showAlphaRoutine = this.StartCoroutine(this.CanvasGroup.SmoothstepFadeCanvasGroup(0.0f, 1.0f, this.showTime));

        if (this.showDirection != Vector2.zero) {
            // Example: origin (0, 0) and showDirection (0, 100) start the slide at (0, -100) and
            // end it at (0, 0).
            Vector2 startPos = this.origin - this.showDirection;
            this.showMoveRoutine = this.StartCoroutine(Move(this.RectTransform, startPos, this.origin, this.showTime));
        }

        this.isShowing = true;
    }

    public virtual void Hide() {
        if (!this.isShowing) {
            return;
        }

        this.hideAlphaRoutine = this.StartCoroutine(this.CanvasGroup.SmoothstepFadeCanvasGroup(1.0f, 0.0f, this.hideTime));

        if (this.hideDirection != Vector2.zero) {
            var endPos = origin + hideDirection;
            this.hideMoveRoutine = this.StartCoroutine(Move(this.RectTransform, origin, endPos, hideTime));
        }

        this.isShowing = false;
    }

    protected void StopShowRoutines() {
        if (this.showAlphaRoutine != null) {
            this.StopCoroutine(this.showAlphaRoutine);
        }

        if (this.showMoveRoutine != null) {
            this.StopCoroutine(this.showMoveRoutine);
        }
    }

    protected void StopHideRoutines() {
        if (this.hideAlphaRoutine != null) {
            this.StopCoroutine(this.hideAlphaRoutine);
        }

        if (this.hideMoveRoutine != null) {
            this.StopCoroutine(this.hideMoveRoutine);
        }
    }

    /// <summary>
    /// Only the alpha changes; isShowing and the position stay as they are, so a later Hide still
    /// runs its fade if the element was showing.
    /// </summary>
    public virtual void InstantHide() {
        this.CanvasGroup.alpha = 0f;
    }

    /// <summary>
    /// Eases with SmoothStep on the fraction of elapsed unscaled time, which is clamped to 1, so
    /// the last frame lands exactly on endPos. At half the time the eased value is 0.5, and at a
    /// quarter it is 0.15625. With transitionTime 0 the first fraction is 0/0, a NaN, so the loop
    /// never runs and the position is left unchanged.
    /// </summary>
    protected IEnumerator Move(RectTransform rt, Vector2 startPos, Vector2 endPos, float transitionTime) {
        float enterTime = Time.unscaledTime;
        float timeSinceStart = Time.unscaledTime - enterTime;
        float percentage = timeSinceStart / transitionTime;

        // We use unscaled time to force the loop to complete; otherwise, 
        // it would be interrupted when we pause the game with Time.timeScale
        while (percentage < 1f) {
            timeSinceStart = Time.unscaledTime - enterTime;
            percentage = timeSinceStart / transitionTime;
            rt.anchoredPosition = Vector2.Lerp(startPos, endPos, Mathf.SmoothStep(0f, 1f, percentage));

            // One interpolation step per frame.
            yield return new WaitForEndOfFrame();
        }
    }
}
