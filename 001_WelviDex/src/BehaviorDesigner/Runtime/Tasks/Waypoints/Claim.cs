/*
 * Tries to claim the shared waypoint node for this task's GameObject, succeeding only when the
 * node's Claim call returns true.
 */
using JetBrains.Annotations;

namespace BehaviorDesigner.Runtime.Tasks.Waypoints
{
	[TaskDescription("Checks if a node is claimed.")]
	[TaskCategory("Waypoint")]
	public class Claim : Action
	{
		[Tooltip("The node to check")]
		[RequiredField]
		public SharedWaypointNode node;

		public override TaskStatus OnUpdate()
		{
		    // A node must be assigned; Value is dereferenced without a null check.
		    if (!node.Value.Claim(gameObject))
		    {
                return TaskStatus.Failure;
            }
		    return TaskStatus.Success;
		}
	}
}
