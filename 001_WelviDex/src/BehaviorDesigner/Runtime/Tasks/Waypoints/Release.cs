/*
 * Asks the shared waypoint node to release its claim by this task's GameObject and turns the
 * boolean result into Success or Failure.
 */
using JetBrains.Annotations;

namespace BehaviorDesigner.Runtime.Tasks.Waypoints
{
	[TaskDescription("Tries to release a node. Returns result of release action.")]
	[TaskCategory("Waypoint")]
	public class Release : Action
	{
		[Tooltip("The node to release")]
		[RequiredField]
		public SharedWaypointNode node;

		public override TaskStatus OnUpdate()
		{
		    // A node must be assigned; Value is dereferenced without a null check.
		    if (!node.Value.Release(gameObject))
		    {
                return TaskStatus.Failure;
            }
		    return TaskStatus.Success;
		}
	}
}
