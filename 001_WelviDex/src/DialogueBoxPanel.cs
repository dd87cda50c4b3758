/*
 * Animates a panel's height toward a requested content height plus fixed padding, shaped by an
 * animation curve over a set time, and raises OnFinishedAnimating when done. A new request stops
 * any animation still running and starts again from the current height.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class DialogueBoxPanel : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private float heightPadding;

    [SerializeField]
    private float animationTime = .5f;

    [SerializeField]
    private AnimationCurve sizeCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private RectTransform rectTransform;

    private Coroutine animationRoutine;

    #endregion

    #region MonoBehaviour

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    #endregion

    #region Call Backs

    /// <summary>
    /// An exact float comparison; a request that already matches starts no animation and raises no
    /// event.
    /// </summary>
    public bool IsHeightAlreadyCorrect(float height)
    {
        var realHeight = height + heightPadding;
        return realHeight == rectTransform.rect.height;
    }

    public void AnimateHeight(float height)
    {
        if (IsHeightAlreadyCorrect(height))
        {
            return;
        }

        var realHeight = height + heightPadding;

        if (animationRoutine != null)
        {
            StopCoroutine(animationRoutine);
        }

        animationRoutine = StartCoroutine(DoAnimateHeight(realHeight));
    }

    /// <summary>
    /// Progress runs from 0 to 1 over animationTime seconds. For example, with 0.5 s and 0.25 s
    /// elapsed it is 0.5, and the linear default curve puts the height halfway between start and
    /// target.
    /// </summary>
    IEnumerator DoAnimateHeight (float height)
    {
        var current = rectTransform.rect.height;

        var enterTime = Time.time;
        var timeSinceStart = Time.time - enterTime;
        var percentage = timeSinceStart / animationTime;

        // The loop runs at least once because progress starts at 0. Mathf.Lerp clamps its factor,
        // so the last frame lands on the target when the curve reaches 1 or more.
        while (percentage < 1)
        {
            timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart / animationTime;

            rectTransform.SetSizeWithCurrentAnchors(
                RectTransform.Axis.Vertical,
                Mathf.Lerp(current, height, sizeCurve.Evaluate(percentage)));

            yield return new WaitForEndOfFrame();
        }

        RaiseOnFinishedAnimating();
    }

    #endregion

    #region Events

    public event System.Action OnFinishedAnimating;

    protected virtual void RaiseOnFinishedAnimating()
    {
        if (OnFinishedAnimating != null)
        {
            OnFinishedAnimating();
        }
    }

    #endregion
}
