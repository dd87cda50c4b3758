/*
 * A door that stays shut until activated: Activate sets the flag and fades an emission glow onto a
 * renderer material, Open does nothing while the flag is clear, and Inactivate clears it and can
 * close an open door.
 */
using UnityEngine;

public class ActivatableDoor : Door
{
    [SerializeField]
    private bool closeOnInactivate = false;

    private bool activated;

    [SerializeField]
    private RendererMaterial activationMaterial;

    [SerializeField]
    [ColorUsage(false, true, 0, 8, 0.125f, 3)]
    private Color glowColor = Color.white;

    [SerializeField]
    private float glowFadeTime = 1f;

    protected bool Activated
    {
        get
        {
            return activated;
        }

        set
        {
            activated = value;
        }
    }

    protected RendererMaterial ActivationMaterial { get { return activationMaterial; } }

    protected Color GlowColor { get { return glowColor; } }

    protected float GlowFadeTime { get { return glowFadeTime; } }

    [EditorButton]
    public virtual void Activate()
    {
        if (Activated)
        {
            return;
        }

        this.activated = true;

        // The glow fades from the material's current emission to glowColor over glowFadeTime
        // seconds. Without a material, the door still activates but nothing glows.
        Material material = activationMaterial.GetMaterial();
        if (material != null)
        {
            Color startColor = material.GetEmissionColor();
            StartCoroutine(material.FadeMaterialEmission(startColor, glowColor, glowFadeTime));
        }
    }

    [EditorButton]
    public void Inactivate()
    {
        if (!Activated)
        {
            return;
        }

        this.activated = false;

        if (closeOnInactivate && IsOpen)
        {
            Close();
        }
    }

    public override void Open()
    {
        // Opening is refused while inactive, so a DoorOpener trigger has no effect until Activate
        // has run.
        if (!Activated)
        {
            return;
        }

        base.Open();
    }
}
