/*
 * Each time the AnimalUpdater calls DoUpdate, switches the Behavior tree and the animator's events
 * on or off by the length of the Horizontal() offset to the camera.
 */
using UnityEngine;
using WelviDex.Extensions;
using BehaviorDesigner.Runtime;

[RequireComponent(typeof(Behavior))]
public class BehaviorAnimal : Animal
{
    [SerializeField] private Animator animator;
    [SerializeField] private float behaviorCullingDistance;
    [SerializeField] private float animatorEventRange;

    private Behavior behavior;

    private void Awake()
    {
        behavior = GetComponent<Behavior>();
    }

    public override void DoUpdate()
    {
        // Squared lengths avoid a square root; a culling distance of 30 is compared against 900.
        float sqrDist = (transform.position - Singleton<CameraController>.Instance.CachedTransform.position).Horizontal().sqrMagnitude;
        
        if(behavior != null)
        {
            behavior.enabled = sqrDist < behaviorCullingDistance * behaviorCullingDistance;
        }

        if(animator != null)
        {
            animator.fireEvents = sqrDist < animatorEventRange * animatorEventRange;
        }
    }
}
