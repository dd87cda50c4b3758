using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Basic/Animator")]
[TaskDescription("Resets a trigger parameter to inactive.")]
public class ResetTrigger : Action {
    [Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
    public SharedGameObject targetGameObject;
    [Tooltip("The name of the parameter")]
    public SharedString paramaterName;

    private Animator animator;

    /// <summary>
    /// The Animator is looked up on every start, with no caching.
    /// </summary>
    public override void OnStart() {
        var go = GetDefaultGameObject(targetGameObject.Value);
        animator = go.GetComponent<Animator>();
    }

    public override TaskStatus OnUpdate() {
        if (animator == null) {
            Debug.LogWarning("Animator is null");
            return TaskStatus.Failure;
        }

        if (animator) {
            animator.ResetTrigger(paramaterName.Value);
        }

        return TaskStatus.Success;
    }

    public override void OnReset() {
        targetGameObject = null;
        // This assigns into the existing shared variable rather than replacing it, so the variable
        // must already exist.
        paramaterName.Value = string.Empty; 
    }
}
