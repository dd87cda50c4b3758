using UnityEngine;

/// <summary>
/// Updates the dissolve amount on this renderer's instanced material every frame.
/// </summary>
public class DissolveHandler : MonoBehaviour {
    Renderer dissolveMaterial;
    public float dissolveAmount;
    // Use this for initialization
    void Start () {
        dissolveMaterial = gameObject.GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        // Renderer.material creates a per-object copy on first access.
        dissolveMaterial.material.SetFloat("_DissolveAmount", dissolveAmount);
    }
}
