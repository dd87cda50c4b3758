using UnityEngine;

/// <summary>
/// Makes the camera render a depth texture for shaders that sample it, including in the editor.
/// </summary>
[ExecuteInEditMode]
public class RenderCameraDepth : MonoBehaviour {
    // Use this for initialization
	void Start () {
        gameObject.GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
