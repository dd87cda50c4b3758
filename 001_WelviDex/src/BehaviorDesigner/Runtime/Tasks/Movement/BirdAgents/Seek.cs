using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Movement.BirdAgents
{
    [TaskCategory("Movement/Birds")]
    public class Seek : Action
    {
        public SharedFloat            speed       = 1f;
        public SharedFloat            rotationSpeed = 1f;
        public SharedTransform        target;
        public SharedVector3          targetVector;

        private bool                  dynamicTarget;
        private BirdAgent             agent;

        public override void OnAwake()
        {
            agent = GetComponent<BirdAgent>();
        }

        public override void OnStart()
        {
            // The choice between transform and vector is made once per start; a transform assigned
            // while running is ignored until the next start.
            dynamicTarget = target != null && target.Value != null;
            agent.Speed = speed.Value;
            agent.RotationSpeed = rotationSpeed.Value;
            agent.Target = GetTarget();
            agent.StartWalking();
            agent.enabled = true;
        }

        /// <summary>
        /// The target is re-read each tick so a moving transform is followed.
        /// </summary>
        public override TaskStatus OnUpdate() {
            agent.Target = GetTarget();

            // Success is left to BirdAgent's own arrival test; this task has no distance
            // threshold.
            return agent.HasReachedTarget ? TaskStatus.Success : TaskStatus.Running;
        }

        /// <summary>
        /// The agent is enabled only while this task runs, so other tasks can drive the bird in
        /// between.
        /// </summary>
        public override void OnEnd()
        {
            agent.enabled = false;
        }

        private Vector3 GetTarget()
        {
            return dynamicTarget ? target.Value.position : targetVector.Value;
        }
    }
}
