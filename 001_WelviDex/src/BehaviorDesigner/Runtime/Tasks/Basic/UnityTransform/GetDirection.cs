using UnityEngine;
using WelviDex.Extensions;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform {
    [TaskCategory("Basic/Transform")]
    [TaskDescription("Stores the direction towards the transform. Returns Success.")]
    public class GetDirection : Action {
        public SharedTransform  targetTransform; // The object which transform direction to store
        public SharedVector3   result; // The stored result
        public bool            horizontalOnly = false;

        public override TaskStatus OnUpdate() {
            // This tests both the shared variable and its Value, so an empty transform
            // reference fails this check.
            if (targetTransform == null || targetTransform.Value == null) {
                return TaskStatus.Failure;
            }

            var result = targetTransform.Value.position - transform.position;
            // With horizontalOnly, the direction is flattened before normalising, so it still has
            // unit length in the plane.
            result = horizontalOnly ? result.Horizontal() : result;
            // If the target is at the same spot, the vector stays zero.
            result.Normalize();

            this.result.SetValue(result);
            return TaskStatus.Success;
        }
    }
}
