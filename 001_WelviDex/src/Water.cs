/*
 * Runs in edit mode as well as in play, copying the edge fill value onto the renderer's shared
 * water material every frame.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Water : MonoBehaviour {

	public float _EdgeFill;
	public float _EdgeOffset;
	public float _EdgeTiling;
	public float _FallXSpeed;
	public float _EdgeFallof;
	public float _MainTex_UV_Stretch_Fallof;
	public float _MainTex_UV_Stretch_Intensity;
	public float _Noise_UV_Stretch_Fallof;
	public float _Noise_UV_Stretch_Intensity;
	public float mainSpeed;
	public float _MistIntensity;
	public float _MistFallof;
	public float _Intensity;
	public float _Fallof;
	public float _FallSpeed;
	public float _TileScale;
	public float _UVOffset;
	Material waterMat;


	void Start () {

		// sharedMaterial is the material asset itself, so every renderer using it shows the
		// change.
		waterMat = gameObject.GetComponent<Renderer>().sharedMaterial;

	}
	void Update () {
		waterMat.SetFloat("_EdgeFill", _EdgeFill);
	}
}
