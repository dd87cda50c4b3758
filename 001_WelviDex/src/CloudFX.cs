/*
 * Drives a cloud effect while this object sits inside geometry on the base class's layer mask:
 * base.Update, from LayerMaskCollider, calls OnEnter on the first frame inside and OnExit on the
 * first frame outside. Entering plays particles and sounds, fades in a looping ambience and
 * switches the mixer snapshot, and leaving reverses them. Update moves intensity toward 1 inside
 * and toward 0 outside, and OnRenderImage feeds it to the image-effect material. A Teleporter
 * level-load callback refreshes the sunlight reference and marks every scene other than overworld
 * as interior, where intensity stops changing.
 */
using UnityEngine;
using WelviDex;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using DarkTonic.MasterAudio;
using WelviDex.Extensions;

public class CloudFX : LayerMaskCollider {
    #region Fields
    public Material cloudsMaterial;
    public Light mainLight;
    public Material material;
    public ParticleSystem particles;
    public Material particlesMaterial;
    public float intensity;
    PlaySoundResult cloudAudioResult;
    AudioSource cloudLoopAS;
    private Color albedoColor;
    private Color lightingColor;
    private Color sunlightColor;
    [SerializeField]
    private float intensityFluctuationSpeed = 0.1f;
    private bool inside;
    private bool interiorScene;
    private AudioMixer mixer;
    #endregion
    #region Methods
    private void Awake() {
        Singleton<Teleporter>.Instance.OnLevelWasLoadedRaw += OnLevelWasLoadedRaw;
        mixer = MixerManager.instance.Mixer;
    }

    private void OnDestroy() {
        if(Singleton<Teleporter>.Instance != null) {
            Singleton<Teleporter>.Instance.OnLevelWasLoadedRaw -= OnLevelWasLoadedRaw;
        }
    }

    /// <summary>
    /// mainLight comes from GameEnvironment.CurrentSunlight, which Sunlight.Awake sets; if none is
    /// registered, the previous light is kept.
    /// </summary>
    void OnLevelWasLoadedRaw(Scene scene) {
        Sunlight sunLight = GameEnvironment.CurrentSunlight;
        if(sunLight != null) {
            mainLight = sunLight.Light;
        }
        if(scene.name == "overworld") {
            interiorScene = false;
        } else {
            interiorScene = true;
        }
    }

    protected override void OnEnter() {
        inside = true;

        if(particles != null) {
            particles.Play();
        }

        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_WAV_wind_clouds_enter");
        cloudAudioResult = DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_WAV_ambience_wind_extraInsideCloud");
        // The loop's AudioSource is kept so OnExit can fade it out; here it fades from volume 0 to
        // 1 over 0.25 seconds.
        if(cloudAudioResult != null && cloudAudioResult.SoundPlayed && cloudAudioResult.ActingVariation != null) {
            cloudLoopAS = cloudAudioResult.ActingVariation.GetComponent<AudioSource>();
            if(cloudLoopAS != null) {
                StartCoroutine(cloudLoopAS.FadeAudioSourceVolume(0f, 1f, 0.25f));
            }
        }

        if(mixer != null) {
            mixer.TransitionToSnapshot("InCloud");
        }
    }

    protected override void OnExit() {
        inside = false;

        if(particles != null) {
            StopParticles();
        }

        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_WAV_wind_clouds_exit");
        if(cloudLoopAS != null) {
            // Chain runs the fade and then the stop in sequence, so the ambience variation stops
            // only after its volume reaches 0. The action reads cloudAudioResult when it runs, not
            // when it is created.
            StartCoroutine(this.Chain(
                new[] {
                    cloudLoopAS.FadeAudioSourceVolume(1f, 0f, 0.25f),
                    Extensions.Action(() => {
                        if(cloudAudioResult != null && cloudAudioResult.ActingVariation != null) {
                            cloudAudioResult.ActingVariation.Stop();
                        }
                    })
                }
            ));
        }

        if(mixer != null) {
            mixer.TransitionToSnapshot("Standard");
        }
    }

    public void StopParticles() {
        if(particles == null) {
            return;
        }

        particles.Stop();
    }

    protected override void Update() {
        base.Update();

        // With no light, or in an interior scene, intensity keeps its last value.
        if(mainLight == null || interiorScene) {
            return;
        }

        float change = intensityFluctuationSpeed * TimeManager.GlobalDeltaTime;
        change *= inside ? 1 : -1;

        intensity += change * TimeManager.GlobalDeltaTime;
        intensity = Mathf.Clamp01(intensity);
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination) {
        // When intensity is 0, the image passes through unchanged and the material pass is
        // skipped.
        if(mainLight == null || intensity == 0 || material == null) {
            Graphics.Blit(source, destination);
            return;
        }
        material.SetFloat("_Intensity", intensity);
        Graphics.Blit(source, destination, material);
    }
    #endregion
}
