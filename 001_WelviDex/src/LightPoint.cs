/*
 * Lights a lantern point when Light is called. One coroutine fades the lantern material's emission
 * from its current colour to materialColor, and a second coroutine fades the light's intensity to
 * lightIntensity; each uses its own duration.
 */
using UnityEngine;

public class LightPoint : MonoBehaviour {

	[Header("Light")]
	[SerializeField] private Light light;

	[Header("Material")]
	[SerializeField] private RendererMaterial lanternMaterial;
	

	[SerializeField] private float lightIntensity = 3.0f;
	[SerializeField] private float lightFadeTime = 1.0f;

	[SerializeField] private float materialFadeTime = 1.0f;
	[SerializeField, ColorUsage(false, true)] private Color materialColor = Color.white;

    public void Light() {
        FadeLantern();
        FadeLight();
    }

    private void FadeLantern() {
        Material instanceMat = this.lanternMaterial.GetMaterial();
		// When there is no material instance, only the lantern fade is skipped; the light fade
		// still runs.
		if(instanceMat != null)
		{
			Color originalColor = instanceMat.GetEmissionColor();
			StartCoroutine(instanceMat.FadeMaterialEmission(originalColor, materialColor, materialFadeTime));
		}
    }

    private void FadeLight() {
        StartCoroutine(this.light.FadeLightIntensity(this.light.intensity, lightIntensity, lightFadeTime));
    }
}
