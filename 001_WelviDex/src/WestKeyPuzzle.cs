/*
 * A puzzle with two public hooks. LightEmissiveMaterials fades each listed material's emission
 * from 0 to emissiveEndValue over emissiveTime. TriggerAnimators fires every listed animator
 * trigger.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class WestKeyPuzzle : Puzzle {
	
	[Header("Specific")]
	[SerializeField] private RendererMaterial[] emissiveMaterials;
	[SerializeField] private AnimatorTrigger[] animatorTriggers;
	
	[SerializeField] private float emissiveEndValue = 2.5f;
	[SerializeField] private float emissiveTime = 1f;

	public void LightEmissiveMaterials() {
		foreach (RendererMaterial rendererMaterial in this.emissiveMaterials) {
			Material mat = rendererMaterial.GetMaterial();
			// Entries without a material are skipped, and the rest still fade.
			if (mat != null) {
				this.StartCoroutine(
					mat.FadeMaterialEmission(0, emissiveEndValue, emissiveTime));
			}
		}
	}

	public void TriggerAnimators() {
		foreach (AnimatorTrigger trigger in this.animatorTriggers) {
			trigger.SetTrigger();
		}
	}
	
}
