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
        // Accumulates the sine of the frame delta, not of time, so t grows steadily. Lerp clamps
        // it, so the scale settles at maxVal.
        t += Mathf.Sin(TimeManager.GlobalDeltaTime * frequency) * amplitude;
        Vector2 offset = Vector2.Lerp(minVal, maxVal, t);
        // Sets the scale, not the offset, despite the variable name. sharedMaterial is changed for
        // every user.
        material.SetTextureScale(textureName, offset);
    }
    #endregion
}
