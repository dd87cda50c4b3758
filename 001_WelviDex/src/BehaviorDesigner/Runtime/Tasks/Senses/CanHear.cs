/*
 * Polls the senser's audio sensor each update and publishes the result in up to three forms: the
 * whole list of heard points, the first point as a Vector3, and that point copied onto an optional
 * shared Transform. The task succeeds when at least one point is heard and fails otherwise.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Senses
{
    [TaskDescription("Check to see if the sensor can hear an entity.")]
    [TaskCategory("Senses")]

    public class CanHear : Conditional
    {
        [UnityEngine.Tooltip("The one sensing")]
        public global::Sensing senser;

        [UnityEngine.Tooltip("The list of points where something was heard")]
        public SharedVector3List listResult;
        
        [UnityEngine.Tooltip("The first point where something was heard")]
        public SharedVector3 firstResult;

        public SharedTransform firstPointAsTransform;

        /// <summary>
        /// When true, an empty result leaves firstResult and the Transform at their previous values
        /// instead of resetting them to Vector3.zero.
        /// </summary>
        public bool onlySetOnSuccess;

        public override TaskStatus OnUpdate()
        {
            if (senser.audioSensor == null)
            {
                return TaskStatus.Failure;
            }

            // The shared list is replaced with whatever Sense returns on each update; the Count
            // check below dereferences it directly.
            listResult.SetValue(senser.audioSensor.Sense());
            if (listResult.Value.Count == 0)
            {
                if (!onlySetOnSuccess)
                {
                    firstResult.SetValue(Vector3.zero);
                    if (firstPointAsTransform.Value != null)
                    {
                        firstPointAsTransform.Value.position = Vector3.zero;
                    }
                }
                return TaskStatus.Failure;
            }

            // The first entry is used as-is, so which point counts as first depends on the order
            // the sensor returns.
            firstResult.SetValue(listResult.Value[0]);
            if (firstPointAsTransform.Value != null)
            {
                firstPointAsTransform.Value.position = listResult.Value[0];
            }
            return TaskStatus.Success;
        }
    }
}
