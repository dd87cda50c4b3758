/*
 * A puzzle that, on completion, fades one renderer's emission from its current color to
 * emissionColor over fadeTime seconds.
 */
using UnityEngine;

public class SewerPuzzle : Puzzle
{

	[SerializeField] private RendererMaterial rendererMaterial;
	[SerializeField, ColorUsage (false, true, 0f, 8f, 0.125f, 3f)] private Color emissionColor;
	[SerializeField] private float fadeTime = 1.0f;

	protected override void Awake ()
	{
		base.Awake ();
		OnCompletion.AddListener (FadeEmission);
	}

	public void FadeEmission(){
		Material rendMat = rendererMaterial.GetMaterial ();

		if (rendMat !=null){
			// Reads the current emission so the fade starts where the material is now rather than
			// jumping.
			Color oldColor = rendMat.GetEmissionColor ();

			StartCoroutine (
				rendMat.FadeMaterialEmission (oldColor, emissionColor, fadeTime));
		}
	} 


}
