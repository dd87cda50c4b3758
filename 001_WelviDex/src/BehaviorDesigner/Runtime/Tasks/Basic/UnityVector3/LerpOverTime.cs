using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityVector3 {
    [TaskCategory("Basic/Vector3")]
    [TaskDescription("Lerp the Vector3 by an amount.")]
    public class LerpOverTime : Action {
        [Tooltip("The from value")]
        public SharedVector3 fromVector3;
        [Tooltip("The to value")]
        public SharedVector3 toVector3;
        [Tooltip("Time to go from 0 -> 1")]
        public SharedFloat time;
        [Tooltip("The lerp resut")]
        [RequiredField]
        public SharedVector3 storeResult;

        float enterTime;

        public override void OnStart() {
            enterTime = Time.time;
        }

        public override TaskStatus OnUpdate() {
            var timeDiff = Time.time - enterTime;
            // The fraction is clamped, so overrunning the time holds at the end point; with time 2
            // and 1s elapsed, the value is 0.5. A time of 0 makes the division non-finite.
            var value = Mathf.Clamp(timeDiff/time.Value, 0f, 1f);
            storeResult.Value = Vector3.Lerp(fromVector3.Value, toVector3.Value, value);

            // Success comes only when the clamp has reached exactly 1.
            if (value == 1) {
                return TaskStatus.Success;
            } else {
                return TaskStatus.Running;
            }
        }

        public override void OnReset() {
            fromVector3 = storeResult = toVector3 = Vector3.zero;
            time = 1;
        }
    }
}
