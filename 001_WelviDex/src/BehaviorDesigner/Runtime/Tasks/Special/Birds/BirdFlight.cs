using UnityEngine;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks.Special.Birds {
    [TaskCategory("Special/Birds")]
    public class BirdFlight : Action {
        private                 BirdAgent birdAgent;
        public  SharedFloat     finishedDistanceFlown = 10f;
        public  SharedFloat     flightSpeed = 1f;

        /// <summary>
        /// The agent is looked up on every start, not cached in OnAwake.
        /// </summary>
        public override void OnStart() {
            birdAgent = Owner.GetComponent<BirdAgent>();
            // Flight is started before the agent is enabled.
            birdAgent.StartFlying();
            birdAgent.enabled = true;
        }

        public override TaskStatus OnUpdate() {
            return birdAgent.HasReachedTarget ? TaskStatus.Success : TaskStatus.Running;
        }

        /// <summary>
        /// Only flightSpeed is reset; finishedDistanceFlown keeps its value, and neither is read by
        /// this task.
        /// </summary>
        public override void OnReset() {
            flightSpeed = 1f;
        }

        public override void OnEnd() {
            birdAgent.enabled = false;
        }
    }
}
