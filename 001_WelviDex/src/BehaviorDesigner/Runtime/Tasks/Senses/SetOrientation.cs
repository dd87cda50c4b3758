/*
 * Aims the visual sensor at a target Transform. The direction from this agent to the target is
 * passed through Horizontal(), normalized and assigned as the sensor's Orientation.
 */
using WelviDex.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Senses
{
	[TaskDescription("Sets the orientation of the visual sensor.")]
	[TaskCategory("Senses")]

	public class SetOrientation : Action
    {
	    public global::Sensing senser;
	    public SharedTransform transformToLookAt;
	    private global::VisualSensor vs;

        public override void OnStart() {
		    // The cast runs once per task start; if the sensor is not a VisualSensor, vs stays
		    // null and every update fails.
		    vs = senser.visualSensor as global::VisualSensor;
		}

        public override TaskStatus OnUpdate() {
            if (vs == null)
            {
                return TaskStatus.Failure;
            }

            // With no target, the task still succeeds and leaves Orientation unchanged.
            if (transformToLookAt.Value != null)
            {
                Vector3 orientation = transformToLookAt.Value.position - transform.position;
                // If the flattened difference is zero, Unity's normalized returns a zero vector,
                // and that zero becomes the Orientation.
                orientation = orientation.Horizontal().normalized;
                vs.Orientation = orientation;
            }

            return TaskStatus.Success;
        }
	}
}
