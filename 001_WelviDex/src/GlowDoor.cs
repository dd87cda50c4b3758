/*
 * A door whose Open plays an optional sound and fades an emission glow onto a material. Close is
 * inherited from Door.
 */
using WelviDex.Extensions;
using UnityEngine;

public class GlowDoor : Door
{
    [SerializeField]
    private RendererMaterial glowMaterial;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    [ColorUsage(false, true, 0, 8, 0.125f, 3)]
    private Color glowColor = Color.white;

    [SerializeField]
    private float glowFadeTime = 1f;

    /// <summary>
    /// base.Open isn't called, so Door's occlusion portal isn't opened by this door. The open
    /// trigger and IsOpen flag are handled here instead.
    /// </summary>
    public override void Open()
    {
        if (!IsOpen)
        {
            this.OpenTrigger.SetTrigger();

            this.IsOpen = true;

            if (audioSource != null)
            {
                audioSource.Play();
            }

            Material material = glowMaterial.GetMaterial();
            if (material != null)
            {
                Color startColor = material.GetEmissionColor();
                StartCoroutine(material.FadeMaterialEmission(startColor, glowColor, glowFadeTime));
            }
        }
    }
}
