using Pathfinding;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Movement.AstarPathfindingProject.Encounters
{
    [TaskDescription("Finds an animator. Returns success.")]
    [TaskCategory("Basic/Animator")]
    public class FindAnimator : Action
    {
        public SharedGameObject gameObject;
        [RequiredField]
        public SharedGameObject resultingGameObject;

        /// <summary>
        /// Success is returned even when no Animator is found; in that case resultingGameObject
        /// keeps its previous value.
        /// </summary>
        public override TaskStatus OnUpdate() {
            if (gameObject.Value == null) {
                return TaskStatus.Failure;
            }

            // The Animator may sit on the object itself or on any child; its own GameObject is
            // stored, not the searched one.
            var animator = gameObject.Value.GetComponentInChildren<Animator>();
            if (animator != null) {
                resultingGameObject.SetValue(animator.gameObject);
            }

            return TaskStatus.Success;
        }
    }
}
