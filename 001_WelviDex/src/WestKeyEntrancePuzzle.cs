/*
 * A puzzle whose LightEmissiveMaterials fades the sun and moon materials' emission to their own
 * colors and intensities. Each fade starts at intensity 0 and lasts one second.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class WestKeyEntrancePuzzle : Puzzle {

	[Header("Sun")]
	[SerializeField] private RendererMaterial sunRendererMaterial;

	[Header("Moon")]
	[SerializeField] private RendererMaterial moonRendererMaterial;

	[SerializeField] private Color sunEmissiveColor = Color.white;
	[SerializeField] private float sunEmissiveIntensity = 1f;
	[SerializeField] private Color moonEmissiveColor = Color.white;
	[SerializeField] private float moonEmissiveIntensity = 1f;
	
	public void LightEmissiveMaterials() {
		LightEmissive(sunRendererMaterial, sunEmissiveColor, sunEmissiveIntensity);
		LightEmissive(moonRendererMaterial, moonEmissiveColor, moonEmissiveIntensity);
	}

	private void LightEmissive(RendererMaterial rm, Color color, float intensity) {
		Material mat = rm.GetMaterial();
		// A missing material skips only that body; the other still lights.
		if (mat == null) {
			return;
		}
		
		this.StartCoroutine(
			mat.FadeMaterialEmission(color, 0, intensity, 1));
	}

}
