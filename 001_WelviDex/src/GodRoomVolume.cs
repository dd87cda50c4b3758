/*
 * Lights a room while a player is inside its trigger. Awake records each light's authored
 * intensity and sets it to 0. Entering fades every light back to its recorded value over 0.5
 * seconds, and leaving fades them all to 0.
 */
using UnityEngine;

public class GodRoomVolume : MonoBehaviour
{
    [SerializeField]
    private Light[] lights;

    /// <summary>
    /// Same length and order as lights, so index i holds the intensity light i had in Awake.
    /// </summary>
    private LightSetting[] cachedSettings;

    private void Awake()
    {
        this.cachedSettings = new LightSetting[this.lights.Length];

        for (var i = 0; i < this.lights.Length; i++)
        {
            var light = this.lights[i];
            this.cachedSettings[i] = new LightSetting(light.intensity);
            light.intensity = 0f;
        }
    }

    private void FadeLightsUp(float time)
    {
        for (var i = 0; i < this.lights.Length; i++)
        {
            var light = this.lights[i];
            var to = this.cachedSettings[i].Intensity;
            // Each fade starts from the light's current intensity, so re-entering mid-fade carries
            // on from where the light is instead of jumping.
            this.StartCoroutine(Extensions.FadeLightIntensity(light, light.intensity, to, time));
        }
    }

    private void FadeLightsDown(float time)
    {
        for (var i = 0; i < this.lights.Length; i++)
        {
            var light = this.lights[i];
            var to = 0f;
            this.StartCoroutine(Extensions.FadeLightIntensity(light, light.intensity, to, time));
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        var p = other.GetComponent<Player>();
        if (p != null)
        {
            this.FadeLightsUp(0.5f);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        var p = other.GetComponent<Player>();
        if (p != null)
        {
            this.FadeLightsDown(0.5f);
        }
    }

    /// <summary>
    /// Immutable holder for one light's original intensity.
    /// </summary>
    private struct LightSetting
    {
        private readonly float intensity;

        public LightSetting(float intensity)
        {
            this.intensity = intensity;
        }

        public float Intensity
        {
            get
            {
                return this.intensity;
            }
        }
    }
}
