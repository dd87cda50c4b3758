using UnityEngine;

public class TurnOnDepthBuffer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs a Camera on the same GameObject, or GetComponent returns null and this throws.
		GetComponent<Camera>().depthTextureMode = DepthTextureMode.DepthNormals;
	}
}
