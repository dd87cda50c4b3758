/*
 * Switches the visual sensor's rotation mode to the value chosen on the task and succeeds, or
 * fails when the senser has no VisualSensor.
 */
using JetBrains.Annotations;

namespace BehaviorDesigner.Runtime.Tasks.Senses
{
	[TaskDescription("Sets the rotation mode of the visual sensor.")]
	[TaskCategory("Senses")]

	public class SetRotationMode : Action
    {
	    public global::Sensing senser;
	    public global::VisualSensor.RotationMode rotationMode;
	    private global::VisualSensor vs;

        /// <summary>
        /// The cast happens once at task start, so a sensor swapped during the task is not picked
        /// up.
        /// </summary>
        public override void OnStart() {
		    vs = senser.visualSensor as global::VisualSensor;
		}

        public override TaskStatus OnUpdate() {
            if (vs == null)
            {
                return TaskStatus.Failure;
            }
            
            vs.rotationMode = rotationMode;
            return TaskStatus.Success;
        }
	}
}
