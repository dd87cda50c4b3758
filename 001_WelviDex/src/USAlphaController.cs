using UnityEngine;
 
public class USAlphaController : MonoBehaviour {

    [SerializeField]
    Renderer rr;

    [SerializeField]
    public float alphaValue;

    // Use this for initialization
    void Start () {
        rr = gameObject.GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        // Renderer.material clones the material per renderer, so only this object's alpha changes.
        rr.material.color = new Color(rr.material.color.r, rr.material.color.g, rr.material.color.b, alphaValue);
    }
}
