using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks {
    [TaskCategory("Basic/Material")]
    public class SetMaterialColor : SetMaterialVariable {
        public SharedColor color = Color.white;

        public override TaskStatus OnUpdate()
        {
            // The property must exist on the shader; an unknown name fails the task instead of
            // setting nothing.
            if (material.Value == null || string.IsNullOrEmpty(attributeName.Value) || !material.Value.HasProperty(attributeName.Value)) {
                return TaskStatus.Failure;
            }
            material.Value.SetColor(attributeName.Value, color.Value);
            return TaskStatus.Success;
        }
    }

    public abstract class SetMaterialVariable : Action {
        public SharedMaterial material;
        public SharedString attributeName;
    }

}
