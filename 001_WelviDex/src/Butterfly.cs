/*
 * Keeps a butterfly's animator running only near the main audio listener, checked each time the
 * AnimalUpdater calls DoUpdate. Animation events fire only within the smaller event range. Bounds
 * gives the quadtree a fixed ten-unit box around the butterfly.
 */
using UnityEngine;

public class Butterfly : Animal, IUpdateableQuadtreeObject
{

    [SerializeField] private Animator animator;
    [SerializeField] private float animatorActivationRange = 50f;
    [SerializeField] private string animationState;
    [SerializeField] private float animationEventRange = 10f;

    private Transform cachedTransform;
    private Bounds bounds;

    public Bounds Bounds
    {
        get
        {
            if(this.bounds.size == Vector3.zero)
            {
                // The box is built on first access from the position at that moment; later
                // movement does not update it.
                bounds = new Bounds(this.transform.position, Vector3.one * 10f);
            }

            return bounds;
        }
    }

    void Awake()
    {
        this.cachedTransform = transform;
    }

    public override void DoUpdate()
    {
        float sqrDist = (cachedTransform.position - Singleton<MainAudioListener>.Instance.CachedTransform.position).sqrMagnitude;
        // With the default range of 50, squared distances under 2500 enable the animator.
        if(sqrDist < animatorActivationRange * animatorActivationRange)
        {
            EnableAnimator();
            animator.fireEvents = sqrDist < animationEventRange * animationEventRange;
        }
        else
        {
            this.DisableAnimator();
        }
    }

    private void DisableAnimator()
    {
        animator.enabled = false;
    }

    private void EnableAnimator()
    {
        if(animator.enabled)
        {
            return;
        }

        animator.enabled = true;
        // A random normalized start time keeps butterflies that switch on together out of step.
        animator.Play(this.animationState, 0, UnityEngine.Random.Range(0f, 1f));
    }

    public void Activate()
    {
    }

    public void Inactivate()
    {
    }
}
