/*
 * One-shot objective. The first Activate marks it complete, raises OnCompleted, fires its animator
 * trigger and starts FadeMaterialEmission with emissionColor, 0, emissionIntensity and
 * emissionTime. Later calls return at once.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Symbol : MonoBehaviour, IPuzzleObjective {
	
	[SerializeField] private AnimatorTrigger animatorTrigger;
	[SerializeField] private ParticleSystem particles;
	[SerializeField] private RendererMaterial material;
	[SerializeField] private Color emissionColor;
	[SerializeField] private float emissionIntensity;
	[SerializeField] private float emissionTime;
	private bool activated;

	public void Activate() {
		if (this.activated) {
			return;
		}
		this.activated = true;
		// Raised before the trigger and fade start; activated is already true, so handlers see
		// IsCompleted return true.
		this.RaiseOnCompleted(this);
		this.animatorTrigger.SetTrigger();
		Material mat = this.material.GetMaterial();
		if (mat != null) {
			this.StartCoroutine(
				mat.FadeMaterialEmission(this.emissionColor, 0, this.emissionIntensity, this.emissionTime));
		}
	}

	public bool IsCompleted() {
		return activated;
	}
	
	public event Action<IPuzzleObjective> OnCompleted;
	public event Action<IPuzzleObjective> OnUncompleted;

	protected virtual void RaiseOnUncompleted(IPuzzleObjective obj) {
		if (OnUncompleted != null) {
			OnUncompleted(obj);
		}
	}

	protected virtual void RaiseOnCompleted(IPuzzleObjective obj) {
		if (OnCompleted != null) {
			OnCompleted(obj);
		}
	}
}
