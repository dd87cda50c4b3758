/*
 * Oscillates the tiling of a named texture on this object's shared material, so every renderer
 * using that material changes with it.
 */
using UnityEngine;

public class ChangeShaderTiling : MonoBehaviour {
    #region  Fields
    public string textureName = string.Empty;
    public Vector2 minVal = Vector2.zero;
    public Vector2 maxVal = Vector2.one;
    public float amplitude = 1.0f;
    public float frequency = 1.0f;

    Material material;
    float t;
    #endregion

    #region Methods
    void Start() {
        material = GetComponent<MeshRenderer>().sharedMaterial;
    }

    void Update(){
        if(!material.HasProperty(textureName)) {
            return;
        }
        // Accumulates elapsed time and lerps by its sine, so the scale oscillates between minVal
        // and maxVal.
        t += TimeManager.GlobalDeltaTime;
        // Mathf.Sin gives -1..1, so with amplitude 1 the factor runs 0..1; with amplitude 2 it
        // runs -0.5..1.5, and Lerp's clamp holds the scale at minVal or maxVal for part of each
        // cycle.
        Vector2 offset = Vector2.Lerp(minVal, maxVal, 0.5f + 0.5f * Mathf.Sin(t * frequency) * amplitude);
        material.SetTextureScale(textureName, offset);
    }
    #endregion
}
