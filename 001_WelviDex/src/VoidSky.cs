/*
 * Exposes a sky color ramp, material, texture, exposure, world scale and world exponent as
 * Inspector fields.
 */
using UnityEngine;

public class VoidSky : MonoBehaviour {

	[Header("Void Sky Params")]
	public Gradient voidSkyColorRamp;
    public Material VoidSkyMat;
	[SerializeField]
	Texture2D texture;

    public float Exposure;

    public float worldScale;
    public float worldExponent;

    void Awake () {

	}

	void Start () {
    }

	void Update () {
	}

}
