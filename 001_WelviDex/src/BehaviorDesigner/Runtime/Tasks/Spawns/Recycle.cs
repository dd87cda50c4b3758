using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Spawns {
    [TaskCategory("Spawns")]
    [TaskDescription("Recycles a SpawnedObject.")]
    public class Recycle : Action {
        public bool         scaleDownBeforeRecycle;
        public float        scaleDownTime;
        public SpawnedObject spawnedObject;

        private Vector3     startScale;
        private float       enterTime;

        /// <summary>
        /// The start scale is captured so the shrink runs from the current size.
        /// </summary>
        public override void OnStart()
        {
            enterTime = Time.time;
            // This reads spawnedObject before the null check in OnUpdate, so it must be assigned
            // when the task starts.
            startScale = spawnedObject.transform.localScale;
        }
        
        public override TaskStatus OnUpdate() {
            if (spawnedObject == null) return TaskStatus.Failure;

            if (scaleDownBeforeRecycle) {
                var timeDiff = Time.time - enterTime;
                // A scaleDownTime of 0 makes the division non-finite instead of finishing at once.
                var value = Mathf.Clamp(timeDiff / scaleDownTime, 0f, 1f);
                spawnedObject.transform.localScale = Vector3.Lerp(startScale, Vector3.zero, value);
                var finished = value == 1;
                if (finished) {
                    // Recycle is called only after the shrink completes; the scale is left at zero
                    // at that point.
                    spawnedObject.Recycle();
                    return TaskStatus.Success;
                } else {
                    return TaskStatus.Running;
                }
            } else {
                spawnedObject.Recycle();
                return TaskStatus.Success;
            }
        }
    }
}
