/*
 * Fades a FinalIK AimIK solver's position weight from its current value to a configured weight
 * over lerpTime seconds. The aim target is assigned either before the fade or after it finishes.
 * OnStart records the start time and weight and launches a coroutine. OnUpdate only reports
 * Running until that coroutine sets done, so completion follows the coroutine's timing, not the
 * tree's ticks.
 */
using RootMotion.FinalIK;
using UnityEngine;
using System.Collections;

namespace BehaviorDesigner.Runtime.Tasks {
    [TaskDescription("Sets the AimIK Target and Weight.")]
    [TaskCategory("FinalIK")]
    public class SetAimIK : Action {
        [Tooltip("The AimIK.")]
        public AimIK ik;
        [Tooltip("The IK target.")]
        public SharedTransform target;
        [Tooltip("Decides if the target should be set before or after the weight has been lerped.")]
        public TargetSetTiming targetTiming;
        [Tooltip("The IK weight.")]
        public float weight;
        [Tooltip("The time for the weight to be lerped over.")]
        public float lerpTime;

        /// <summary>
        /// Time.time when the task started; the coroutine measures elapsed time from this.
        /// </summary>
        private float enterTime;
        /// <summary>
        /// Solver weight captured at start; the fade goes from this value to weight.
        /// </summary>
        private float start;
        /// <summary>
        /// Set only by the coroutine once the fade is complete; cleared on every start.
        /// </summary>
        private bool done;

        public override void OnStart() {
            done = false;
            enterTime = Time.time;

            if (ik != null) {
                if (targetTiming == TargetSetTiming.Start) {
                    ik.solver.target = target.Value;
                }
                start = ik.solver.IKPositionWeight;
            }
            // The coroutine runs alongside the tree's updates, and OnUpdate polls its done flag.
            StartCoroutine(LerpIKWeight());
            base.OnStart();
        }

        public override TaskStatus OnUpdate() {
            if (ik == null) {
                return TaskStatus.Failure;
            }
            return done ? TaskStatus.Success : TaskStatus.Running;
        }

        // Lerping IK weight
        private IEnumerator LerpIKWeight() {
            var t = Time.time - enterTime;
            // With lerpTime zero or less, the initial fraction is 0 so the loop is entered once.
            // Inside, the fraction becomes 1 and the weight jumps straight to the target in the
            // first frame.
            var fraction = lerpTime > 0 ? Mathf.Clamp01(t / lerpTime) : 0f;
            var targetWeight = weight;
            while (fraction < 1) {
                t = Time.time - enterTime;
                fraction = lerpTime > 0 ? Mathf.Clamp01(t / lerpTime) : 1f;
                // For example, start 0, weight 1 and lerpTime 2: at 0.5 s the fraction is 0.25 and
                // the weight is 0.25. The loop exits on the first frame where 2 s have passed.
                var currentIKWeight = Mathf.Lerp(start, targetWeight, fraction);
                ik.solver.SetIKPositionWeight(currentIKWeight);
                // Yielding once per iteration resumes the loop on the next frame, so the weight
                // changes once per frame.
                yield return 0;
            }
            // With End timing, the target is assigned only after the weight has reached its final
            // value.
            if (targetTiming == TargetSetTiming.End) {
                ik.solver.target = target.Value;
            }
            done = true;
        }

        /// <summary>
        /// Only the solver reference is cleared; weight, lerpTime and timing keep their values.
        /// </summary>
        public override void OnReset() {
            ik = null;
        }

        /// <summary>
        /// Start assigns the target in OnStart before fading; End assigns it in the coroutine after
        /// the fade.
        /// </summary>
        public enum TargetSetTiming
        {
            Start,
            End
        }
    }
}
