using UnityEngine;

/// <summary>
/// Passes the object's world position to the shader as _pivot.
/// </summary>
[ExecuteInEditMode]
public class Rift : MonoBehaviour {
	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Renderer>().material.SetVector("_pivot", gameObject.transform.position);
    }
	
	// Update is called once per frame
	void Update () {
        // Written every frame so the value tracks movement. Each call uses the instanced material.
        gameObject.GetComponent<Renderer>().material.SetVector("_pivot", gameObject.transform.position);
    }
}
