using UnityEngine;

public class SetStandardShaderEmissionEveryFrame : MonoBehaviour
{
	public Color emissionColor;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reapplied every frame so animated or inspector changes to the color show immediately.
		var rend = GetComponent<SkinnedMeshRenderer> ().material;
		rend.SetColor ("_EmissionColor", emissionColor);
	}
}
