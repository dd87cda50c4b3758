/*
 * Reports Success if the shared waypoint node's IsClaimed flag is set, otherwise Failure, without
 * changing the node.
 */
using JetBrains.Annotations;

namespace BehaviorDesigner.Runtime.Tasks.Waypoints
{
	[TaskDescription("Tries to claim a node. Returns result of claim action.")]
	[TaskCategory("Waypoint")]
	public class IsClaimed : Conditional
	{
		[Tooltip("The node to claim")]
		public SharedWaypointNode node;

		public override TaskStatus OnUpdate()
		{
		    return node.Value.IsClaimed ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}
