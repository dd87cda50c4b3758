using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityGameObject {
    [TaskCategory("Basic/GameObject")]
    [TaskDescription("Creates a new empty GameObject. Returns Success.")]
    public class NewGameObject : Action {
        public SharedString name;

        [Tooltip("The instantiated GameObject")]
        public SharedGameObject storeGameObjectResult;
        [Tooltip("The transform of the instantiated GameObject")]
        public SharedTransform storeTransformResult;

        public override TaskStatus OnUpdate() {
            // A new object is made on every run, so repeating this task keeps adding objects.
            var newGameObject = new GameObject(name.Value);
            // Either output may be left unset; the object is created whether or not it is stored.
            if (storeGameObjectResult != null) {
                storeGameObjectResult.SetValue(newGameObject);
            }
            if (storeTransformResult != null) {
                storeTransformResult.SetValue(newGameObject.transform);
            }
            return TaskStatus.Success;
        }
    }
}
