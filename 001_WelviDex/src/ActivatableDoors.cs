/*
 * Activates like ActivatableDoor but fades the same glow onto two materials. The base Activate
 * isn't called, so the first material is faded only once.
 */
using UnityEngine;

public class ActivatableDoors : ActivatableDoor
{
    [SerializeField]
    private RendererMaterial activationMaterial2;

    public override void Activate()
    {
        if (Activated)
        {
            return;
        }

        Activated = true;

        Material material = ActivationMaterial.GetMaterial();
        if (material != null)
        {
            Color startColor = material.GetEmissionColor();
            StartCoroutine(material.FadeMaterialEmission(startColor, GlowColor, GlowFadeTime));
        }

        // Each material is null-checked on its own, so either one may be missing while the other
        // still glows.
        Material material2 = activationMaterial2.GetMaterial();
        if (material2 != null)
        {
            Color startColor = material2.GetEmissionColor();
            StartCoroutine(material2.FadeMaterialEmission(startColor, GlowColor, GlowFadeTime));
        }
    }
}
