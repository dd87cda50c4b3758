using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityAnimator {
    [TaskCategory("Basic/Animator")]
    [TaskDescription("Returns success if the specified AnimatorController is playing the specified animation by name.")]
    public class IsPlaying : Conditional {
        [Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
        public SharedGameObject targetGameObject;
        [Tooltip("The layer's index")] // see http://docs.unity3d.com/ScriptReference/Animator.GetCurrentAnimatorStateInfo.html
        public SharedInt index;
        [Tooltip("Format: Layer.Name")] //see http://docs.unity3d.com/ScriptReference/AnimatorStateInfo.IsName.html
        public SharedString animationName;

        private Animator animator;
        private GameObject prevGameObject;

        /// <summary>
        /// The Animator is looked up again only when the resolved target changes.
        /// </summary>
        public override void OnStart() {
            var currentGameObject = GetDefaultGameObject(targetGameObject.Value);
            if (currentGameObject != prevGameObject) {
                animator = currentGameObject.GetComponent<Animator>();
                prevGameObject = currentGameObject;
            }
        }

        public override TaskStatus OnUpdate() {
            if (animator == null) {
                return TaskStatus.Failure;
            }
            // Only the current state is checked; while a transition is under way, the next state
            // does not match.
            return animator.GetCurrentAnimatorStateInfo(index.Value).IsName(animationName.Value) ? TaskStatus.Success : TaskStatus.Failure;
        }

        public override void OnReset() {
            targetGameObject = null;
            index = 0;
        }
    }
}
