/*
 * Copies value into the named float property of the assigned material every frame, in edit mode as
 * well, so any change to value reaches the material; with no material it does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimateMaterial : MonoBehaviour {
    public enum PropertyType {
        Float
    }

    public Material material;
    public PropertyType type;
    public string varName = string.Empty;
    public float value = 1;

    void Update() {
        if(material == null) {
            return;
        }

        switch(type) {
            case PropertyType.Float:
                material.SetFloat(varName, value);
                break;
        }
    }	
}
