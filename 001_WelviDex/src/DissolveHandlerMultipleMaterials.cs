/*
 * Writes dissolveAmount into the _DissolveAmount property of this renderer's materials every
 * frame.
 */
using UnityEngine;

public class DissolveHandlerMultipleMaterials : MonoBehaviour {
    Renderer dissolveMaterial;
    public float dissolveAmount;
    public Material[] materialList;
    // Use this for initialization
    void Start () {
        dissolveMaterial = gameObject.GetComponent<Renderer>();
        // Any list set in the inspector is replaced with the renderer's material instances, which
        // the loop then updates; the first material also gets a separate write through material.
        materialList = dissolveMaterial.materials;
    }
	
	// Update is called once per frame
	void Update () {
        dissolveMaterial.material.SetFloat("_DissolveAmount", dissolveAmount);

        foreach (Material mat in materialList) {
            mat.SetFloat("_DissolveAmount", dissolveAmount);
        }


    }
}
