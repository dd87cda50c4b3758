using UnityEngine;

/// <summary>
/// An animation waiting to be played by <see cref="MecanimUtility.PlayAnimationWithDelay"/>. The
/// default value waits on nothing, so cancelling it does nothing.
/// </summary>
public struct DelayedAnimation
{
    private readonly Coroutine routine;

    public DelayedAnimation(Coroutine routine)
    {
        this.routine = routine;
    }

    /// <summary>
    /// Keeps the animation from playing if it hasn't yet.
    /// </summary>
    public void Cancel()
    {
        if (routine != null && StaticCoroutine.Instance != null)
        {
            StaticCoroutine.Instance.StopCoroutine(routine);
        }
    }
}
