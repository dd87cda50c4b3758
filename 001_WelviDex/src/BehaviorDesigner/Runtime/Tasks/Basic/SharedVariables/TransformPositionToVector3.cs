/*
 * Copies the world position of a shared Transform into a shared Vector3 in one update. The task
 * fails without writing anything when no Transform is assigned, and otherwise succeeds at once.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.SharedVariables
{
	[TaskCategory("Basic/SharedVariable")]
	[TaskDescription("Gets the GameObject from the Transform component. Returns Success.")]
	public class TransformPositionToVector3 : Action
	{
		[Tooltip("The Transform component")]
		public SharedTransform sharedTransform;
		[Tooltip("The GameObject to set")]
		public SharedVector3 sharedVector3;

		public override TaskStatus OnUpdate()
		{
            if (sharedTransform.Value == null)
            {
                return TaskStatus.Failure;
            }
            sharedVector3.SetValue(sharedTransform.Value.position);

            return TaskStatus.Success;
		}

		public override void OnReset()
		{
			// Clearing both references unbinds the task from its shared variables, so they must be
			// assigned again before it runs.
			sharedTransform = null;
			sharedVector3 = null;
		}
	}
}
