using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityTransform {
    [TaskCategory("Basic/Transform")]
    [TaskDescription("Stores a vector in front of the Transform. Returns Success.")]
    public class GetInFront : Action {
        [Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
        public SharedGameObject targetGameObject;
        [Tooltip("The position of the Transform")]
        [RequiredField]
        public SharedVector3 storeValue;
        public SharedFloat distance;

        private Transform targetTransform;
        private GameObject prevGameObject;

        /// <summary>
        /// The Transform is looked up again only when the resolved GameObject changes, which saves
        /// a GetComponent call on each start.
        /// </summary>
        public override void OnStart() {
            var currentGameObject = GetDefaultGameObject(targetGameObject.Value);
            if (currentGameObject != prevGameObject) {
                targetTransform = currentGameObject.GetComponent<Transform>();
                prevGameObject = currentGameObject;
            }
        }

        public override TaskStatus OnUpdate() {
            if (targetTransform == null) {
                Debug.LogWarning("Transform is null");
                return TaskStatus.Failure;
            }

            // This gives a point distance units ahead along the object's forward: at (0,0,0)
            // facing +Z with distance 3, the result is (0,0,3).
            storeValue.Value = this.targetTransform.position + targetTransform.forward * distance.Value;

            return TaskStatus.Success;
        }

        /// <summary>
        /// Distance is not reset and keeps its value.
        /// </summary>
        public override void OnReset() {
            targetGameObject = null;
            storeValue = Vector3.zero;
        }
    }
}
