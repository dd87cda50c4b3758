/*
 * Queries the senser's visual sensor each update. Every seen GameObject goes into a shared list,
 * and the Transform of the first one goes into a shared Transform. The task succeeds when anything
 * is seen.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Senses
{
	[TaskDescription("Check to see if the sensor can see an entity.")]
	[TaskCategory("Senses")]

	public class CanSee : Conditional
    {
	    [UnityEngine.Tooltip("The one sensing")]
	    public global::Sensing senser;

        [UnityEngine.Tooltip("The list of seen objects")]
        public SharedGameObjectList listResult;
        
        [UnityEngine.Tooltip("The first object of the seen objects")]
        public SharedTransform firstResult;

        public override TaskStatus OnUpdate() {
            if (senser.visualSensor == null)
            {
                return TaskStatus.Failure;
            }

            listResult.SetValue(senser.visualSensor.Sense());
            if (listResult.Value.Count == 0)
            {
                // On an empty result the shared Transform is cleared to null, so later tasks do
                // not act on a stale target.
                firstResult.SetValue(null);
                return TaskStatus.Failure;
            }

            firstResult.SetValue(listResult.Value[0].transform);
            return TaskStatus.Success;
        }
	}
}
