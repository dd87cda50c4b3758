/*
 * Turns a RichAI agent to face a shared forward vector, one rotation step per update. The task
 * reports Running until the angle between the agent's current forward and the wanted direction
 * falls under rotationEpsilon. A zero vector finishes immediately. The agent reference and the
 * RotateTowards call come from the RichAIAgentMovement base.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using JetBrains.Annotations;
using UnityEngine;
using WelviDex.Extensions;

namespace BehaviorDesigner.Runtime.Tasks.Movement.AstarPathfindingProject.RichAI
{
	[TaskDescription("Rotates towards the specified forward vector. ")]
    [TaskCategory("Movement/A* Pathfinding Project/RichAI")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}RotateTowardsIcon.png")]
    public class RotateTowardsForward : RichAIAgentMovement
    {
        [Tooltip("Should the rotation only affect the Y axis?")]
        public SharedBool onlyY;
        [RequiredField, Tooltip("If target is null then use the target rotation")]
        public SharedVector3 forward;
        [Tooltip("The agent is done rotating when the square magnitude is less than this value")]
        public SharedFloat rotationEpsilon = 0.5f;

        public override TaskStatus OnUpdate()
        {
            // A zero vector has no direction, so the task counts as done instead of asking the
            // agent to rotate toward nothing.
            if(forward.Value == Vector3.zero)
                return TaskStatus.Success;
            Vector3 direction = onlyY.Value ? forward.Value.Horizontal() : forward.Value;
            // Vector3.Angle returns degrees from 0 to 180, so the threshold acts as an angle: with
            // the default 0.5, the agent is done once it is within half a degree of the direction.
            if (Vector3.Angle(this.transform.forward, direction) < rotationEpsilon.Value)
            {
                return TaskStatus.Success;
            }
            // Only one rotation step is requested here, so the task stays Running and is polled
            // again next update.
            richAIAgent.RotateTowards(direction);
            return TaskStatus.Running;
        }


        public override void OnReset()
        {
            // Only the threshold goes back to its default; onlyY and forward keep their bindings.
            rotationEpsilon = 0.5f;
        }
    }
}
