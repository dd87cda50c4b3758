/*
 * Shows loading progress on two sliders kept at the same value, read each frame from
 * Loading.CurrentLoadable unless useLoadable is off. Awake fires the start animation; once the
 * value reaches 1 the stop animation fires and Hide waits for the named animation on layer 0 to
 * finish before setting IsDone.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{
    [SerializeField]
    private Slider leftSlider;
    [SerializeField]
    private Slider rightSlider;
    [SerializeField]
    private AnimatorTrigger startAnimationTrigger;
    [SerializeField]
    private AnimatorTrigger stopAnimationTrigger;
    [SerializeField]
    private string doneAnimationName;
    [SerializeField]
    private bool useLoadable = true;
    private float lastValue;
    private bool hasStarted;

    /// <summary>
    /// Gets a value indicating whether this <see cref="LoadingBar"/> is done loading and closing.
    /// </summary>
    /// <value><c>true</c> if is done; otherwise, <c>false</c>.</value>
    public bool IsDone { get; private set; }

    public float Value
    {
        get
        {
            return leftSlider.value;
        }
        set
        {
            // Clamped to 0..1, so 1.3 becomes 1 and -0.2 becomes 0; the getter reads only the left
            // slider.
            value = Mathf.Clamp01(value);
            leftSlider.value = value;
            rightSlider.value = value;
        }
    }

    private void Awake()
    {
        IsDone = false;
        hasStarted = true;
        startAnimationTrigger.SetTrigger();
    }

    private void Update()
    {
        if (useLoadable)
        {
            Value = Loading.CurrentLoadable.Progress;
        }
        // hasStarted turns false here so the stop trigger and Hide run once; clamping lets
        // progress above 1 still equal 1f exactly.
        if (hasStarted && Value == 1f)
        {
            hasStarted = false;
            stopAnimationTrigger.SetTrigger();
            Timing.RunCoroutine(Hide());
        }
        lastValue = Value;
    }

    /// <summary>
    /// Waits for the hiding animation to be done.
    /// </summary>
    /// <returns>IEnumerator.</returns>
    public IEnumerator<float> Hide()
    {
        IEnumerator<float> routine = Timing.RunCoroutine(WaitForAnimationToBeDone(stopAnimationTrigger.Animator, doneAnimationName));
        yield return Timing.WaitUntilDone(routine);
        IsDone = true;
    }
    
    private IEnumerator<float> WaitForAnimationToBeDone(Animator animator, string name)
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // Polls once per frame until layer 0 is in the named state and has played through at least
        // once (normalizedTime of 1 or more).
        while (!(stateInfo.IsName(name) && stateInfo.normalizedTime >= 1f))
        {
            yield return 0f;
            stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        }
    }
}
