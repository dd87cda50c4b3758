/*
 * Drives the glow, particles, animator triggers and audio around a slider. Awake subscribes to the
 * slider's availability events, and OnDestroy removes those subscriptions. Becoming available
 * lights the socket, fades in the top planes and ambient audio, and starts the particles. Becoming
 * unavailable fades all of these out and disables this object's trigger collider. While a Player
 * is inside the collider, this component listens to their lantern toggle: showing the lantern
 * lights the slider glow and plays the activation sound, and hiding it dims the glow.
 */
using UnityEngine;
using WelviDex.Extensions;

[RequireComponent(typeof(Collider))]
public class SliderFeedback : MonoBehaviour
{
    [Header("Visuals")]

    [SerializeField]
    private BaseSlider slider;
    
    private Collider collider;

    [SerializeField]
    private AnimatorTrigger startTrigger;

    [SerializeField]
    private AnimatorTrigger endTrigger;

    [SerializeField]
    private ParticleSystem[] particleSystems;

    [SerializeField]
    private RendererMaterial topGlowPlaneMaterial;

    [SerializeField]
    private RendererMaterial bottomGlowPlaneMaterial;

    /// <summary>
    /// HDR color picker without alpha; this colour is faded into the slider and socket emission
    /// when they light up.
    /// </summary>
    [SerializeField, ColorUsage(false, true, 0, 8, 0.125f, 3)]
    private Color glowColor = Color.white;

    [SerializeField]
    private RendererMaterial sliderGlow;

    [SerializeField]
    private RendererMaterial socketGlow;

    [Header("Audio")]

    [SerializeField]
    private AudioSource ambientSource;

    [SerializeField]
    private string activationSound;

    private void Awake()
    {
        collider = GetComponent<Collider>();
        collider.isTrigger = true;
        // These subscriptions are paired with the removals in OnDestroy.
        slider.OnBecameAvailable += OnSliderBecameAvailable;
        slider.OnBecameUnavailable += OnSliderBecameUnavailable;
    }

    private void OnDestroy()
    {
        slider.OnBecameAvailable -= OnSliderBecameAvailable;
        slider.OnBecameUnavailable -= OnSliderBecameUnavailable;
    }

    private void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();

        if (player != null)
        {
            // Pending animator triggers are cleared before a new one is set, so a stale start or
            // end trigger cannot fire afterwards.
            ResetTriggers();
            StopParticles();
            FadeTopGlowPlanes(1f, 0f, 1f);
            // The lantern subscription lasts while the player is inside; OnTriggerExit or the
            // unavailable handler removes it.
            player.OnLanternToggle += OnPlayerLanternToggled;

            // A lantern already showing on entry gets the same response as switching it on.
            if (player.LanternWrapper.IsShowing)
            {
                startTrigger.SetTrigger();
                FadeGlow(glowColor, 0.5f);
                DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransformAndForget(activationSound, transform);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Player player = other.GetComponent<Player>();

        if (player != null)
        {
            // Exit reverses entry: particles resume, the top planes fade back in and the glow
            // turns off.
            PlayParticles();
            FadeTopGlowPlanes(0f, 1f, 1f);
            endTrigger.SetTrigger();
            player.OnLanternToggle -= OnPlayerLanternToggled;
            FadeGlow(Color.black, 0.5f);
        }
    }

    private void OnPlayerLanternToggled(Player.LanternToggledEventArgs lanternToggledEventArgs)
    {
        if (lanternToggledEventArgs.IsShowing)
        {
            startTrigger.SetTrigger();
            FadeGlow(glowColor, 0.5f);
            DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransformAndForget(activationSound, transform);
        }
        else
        {
            endTrigger.SetTrigger();
            FadeGlow(Color.black, 0.5f);
        }
    }

    private void FadeBottomGlowPlanes(float start, float end, float time)
    {
        Material material = bottomGlowPlaneMaterial.GetMaterial();

        if (material != null)
        {
            // The fade is skipped when GetMaterial returns null.
            StartCoroutine(material.FadeMaterialAlpha("_Color", 0f, start, end, time));
        }
    }

    private void FadeTopGlowPlanes(float start, float end, float time)
    {
        Material material = topGlowPlaneMaterial.GetMaterial();

        if (material != null)
        {
            StartCoroutine(material.FadeMaterialAlpha("_Color", 0f, start, end, time));
        }
    }

    private void FadeSocketGlow(Color color, float time)
    {
        Material material = socketGlow.GetMaterial();

        if (material != null)
        {
            StartCoroutine(material.FadeMaterialEmission(color, time));
        }
    }

    private void FadeGlow(Color color, float time)
    {
        Material material = sliderGlow.GetMaterial();

        if (material != null)
        {
            // Fading the emission to black turns the glow off.
            StartCoroutine(material.FadeMaterialEmission(color, time));
        }
    }

    private void OnSliderBecameAvailable(InteractableTrigger interactableTrigger)
    {
        PlayParticles();
        FadeTopGlowPlanes(0f, 1f, 1f);
        FadeSocketGlow(glowColor, 1f);
        FadeAmbientSource(0f, 1f, 1f);
        ResetTriggers();
        // Re-enabling the collider lets enter and exit callbacks track the player again.
        collider.enabled = true;
    }

    private void OnSliderBecameUnavailable(InteractableTrigger interactableTrigger)
    {
        FadeTopGlowPlanes(1f, 0f, 1f);
        FadeBottomGlowPlanes(1f, 0f, 1f);
        FadeGlow(Color.black, 1f);
        FadeSocketGlow(Color.black, 1f);
        FadeAmbientSource(1f, 0f, 1f);
        StopParticles();
        ResetTriggers();
        endTrigger.SetTrigger();
        collider.enabled = false;

        // Removes the lantern subscription of the player who was interacting, so lantern toggles
        // no longer light a slider that has become unavailable.
        if (interactableTrigger.InteractingWithGameObject != null)
        {
            Player player = interactableTrigger.InteractingWithGameObject.GetComponent<Player>();

            if (player != null)
            {
                player.OnLanternToggle -= OnPlayerLanternToggled;
            }
        }
    }


    private void FadeAmbientSource(float start, float end, float time)
    {
        // The ambient source is optional; without one the fade is skipped.
        if (ambientSource != null)
        {
            StartCoroutine(ambientSource.FadeAudioSourceVolume(start, end, time));
        }
    }

    private void PlayParticles()
    {
        // An empty array plays or stops nothing.
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Play();
        }
    }

    private void StopParticles()
    {
        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Stop();
        }
    }

    private void ResetTriggers()
    {
        startTrigger.ResetTrigger();
        endTrigger.ResetTrigger();
    }
}
