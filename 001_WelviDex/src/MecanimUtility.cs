using System.Collections;
using UnityEngine;

/// <summary>
/// Animator helpers that run over time on the shared <see cref="StaticCoroutine"/>.
/// </summary>
public static class MecanimUtility
{
    /// <summary>
    /// After <paramref name="delay"/> seconds, blends the layer's weight from <paramref name="from"/>
    /// to <paramref name="to"/> over <paramref name="duration"/> seconds (at once for no duration).
    /// </summary>
    public static void BlendLayer(Animator animator, int layer, float from, float to, float duration = 0f, float delay = 0f)
    {
        StaticCoroutine.RunCoroutine(DoBlendLayer(animator, layer, from, to, duration, delay));
    }

    /// <summary>
    /// Plays the state on the layer after <paramref name="delay"/> seconds; the answer can cancel it
    /// before then.
    /// </summary>
    public static DelayedAnimation PlayAnimationWithDelay(Animator animator, string state, int layer, float delay, float normalizedTime = 0f)
    {
        return new DelayedAnimation(StaticCoroutine.RunCoroutine(DoPlayWithDelay(animator, state, layer, delay, normalizedTime)));
    }

    private static IEnumerator DoBlendLayer(Animator animator, int layer, float from, float to, float duration, float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            if (animator == null)
            {
                yield break;
            }

            animator.SetLayerWeight(layer, Mathf.Lerp(from, to, t / duration));
            yield return null;
        }

        if (animator != null)
        {
            animator.SetLayerWeight(layer, to);
        }
    }

    private static IEnumerator DoPlayWithDelay(Animator animator, string state, int layer, float delay, float normalizedTime)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }

        if (animator != null)
        {
            animator.Play(state, layer, normalizedTime);
        }
    }
}
