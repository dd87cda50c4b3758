using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks {
    [TaskCategory("Basic/Material/Renderer")]
    public class SetRendererMaterialColor : SetRendererMaterialVariable {
        public SharedColor color = Color.white;

        public override TaskStatus OnUpdate()
        {
            if (renderer == null || string.IsNullOrEmpty(attributeName.Value)) {
                return TaskStatus.Failure;
            }
            // The material is picked from the shared, useIndex and index flags below.
            var materialToUse = GetMaterial();
            if (materialToUse == null) {
                return TaskStatus.Failure;
            }
            materialToUse.SetColor(attributeName.Value, color.Value);

            return TaskStatus.Success;
        }

        /// <summary>
        /// A null result means the index was out of range, and the task fails.
        /// </summary>
        private Material GetMaterial() {
            if (useIndex) {
                if (shared) {
                    if (index >= 0 && index < renderer.sharedMaterials.Length) {
                        // Shared materials are assets used by every renderer that has them, so a
                        // change shows on all of them.
                        return renderer.sharedMaterials[index];
                    }
                } else {
                    if (index >= 0 && index < renderer.materials.Length) {
                        // Renderer.materials hands out per-renderer instances, so this colour does
                        // not touch other renderers.
                        return renderer.materials[index];
                    }
                }
            } else {
                if (shared) {
                    return renderer.sharedMaterial;
                } else {
                    return renderer.material;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The fields pick the renderer, the shader property and which material slot is changed.
    /// </summary>
    public abstract class SetRendererMaterialVariable : Action {
        public Renderer renderer;
        public SharedString attributeName = "_Color";
        public bool shared;
        public int index;
        public bool useIndex;
    }
}
