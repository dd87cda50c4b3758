/*
 * Each frame blends between two HDR colors by fadeValue and writes the result to the renderer's
 * _Emission color.
 */
using UnityEngine;

public class VoidEyesEmissionHandler : MonoBehaviour {

    [SerializeField, ColorUsage(true, true, 0f, 8f, 0.125f, 3f)]
    private Color startColor;
    [SerializeField, ColorUsage(true, true, 0f, 8f, 0.125f, 3f)]
    private Color endColor;
    [ColorUsage(true, true, 0f, 8f, 0.125f, 3f)]
    private Color fadeColor;

    Renderer rr;

    public float fadeValue;

	// Use this for initialization
	void Start () {
        rr = gameObject.GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        fadeColor = Color.Lerp(startColor, endColor, fadeValue);
        // Renderer.material gives this renderer its own material instance, so other objects using
        // the same material are not changed.
        rr.material.SetColor("_Emission", fadeColor);
    }
}
