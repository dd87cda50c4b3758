/*
 * Sets the visual sensor's Orientation from a shared vector, optionally passed through
 * Horizontal() first, then normalized. It fails only when the sensor is not a VisualSensor.
 */
using WelviDex.Extensions;
using JetBrains.Annotations;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Senses {
    [TaskDescription("Sets the orientation of the visual sensor.")]
    [TaskCategory("Senses")]
    public class SetOrientationVector : Action {
        public global::Sensing senser;
        public SharedVector3 forward;
        public bool horizontalOnly;
        private global::VisualSensor vs;

        public override void OnStart() {
            vs = senser.visualSensor as global::VisualSensor;
        }

        public override TaskStatus OnUpdate() {
            if (vs == null) {
                return TaskStatus.Failure;
            }

            Vector3 o = forward.Value;
            if (horizontalOnly) {
                o = o.Horizontal();
            }

            // Normalize works in place; a zero or near-zero vector stays zero, so a zero forward
            // sets a zero Orientation.
            o.Normalize();
            vs.Orientation = o;
            return TaskStatus.Success;
        }
    }
}
