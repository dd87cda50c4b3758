/*
 * Sets a mixer parameter from the player's speed. Awake takes the Player on this object and the
 * shared mixer from MixerManager. In gameplay levels, Update eases a normalized speed toward the
 * player's current one and turns it into a volume through volumeCurve.
 */
using UnityEngine;
using UnityEngine.Audio;

public class PlayerWindAudioController : MonoBehaviour {
    #region Fields
    private AudioMixer flyingFastWindMixer;
    [SerializeField]
    private string parameterName;

    [SerializeField]
    private float minVolumeSpeed = 30f;
    [SerializeField]
    private float maxVolumeSpeed = 75f;

    [SerializeField]
    private float minVolume = -80f;
    [SerializeField]
    private AnimationCurve volumeCurve;

    private Player player;
    private float normalizedSpeed;
    public float fadeSpeed = 0.5f;
    #endregion

    #region Properties
    /// <summary>
    /// False on the listed menu, loading and bootstrap levels; there the parameter keeps its last
    /// value.
    /// </summary>
    private bool IsInGame {
        get {
            return Teleporter.CurrentLevel != "cleanup"
                && Teleporter.CurrentLevel != "credits"
                && Teleporter.CurrentLevel != "gameBootstrap"
                && Teleporter.CurrentLevel != "loadingScreen"
                && Teleporter.CurrentLevel != "mainmenu"
                && Teleporter.CurrentLevel != "splashScreen";
        }
    }

    #endregion

    #region Methods
    private void Awake() {
        player = GetComponent<Player>();
        flyingFastWindMixer = MixerManager.instance.Mixer;
    }

    private void Update() {
        if(player == null ||
           flyingFastWindMixer == null) {
            return;
        }

        if(IsInGame) {
            // The target maps speed from minVolumeSpeed..maxVolumeSpeed onto 0..1; with the
            // defaults 30 and 75, a speed of 52.5 gives 0.5. Lerping by fadeSpeed * delta time
            // covers only part of the gap each frame, which smooths sudden speed changes.
            normalizedSpeed = Mathf.Lerp(normalizedSpeed, (player.Velocity.magnitude - minVolumeSpeed) / (maxVolumeSpeed - minVolumeSpeed), fadeSpeed * TimeManager.GlobalDeltaTime);

            // The target falls outside 0..1 below 30 or above 75, so the result is clamped before
            // the curve lookup.
            normalizedSpeed = Mathf.Clamp01(normalizedSpeed);
            // The curve output acts as a fraction of full volume: 1 gives 0, 0 gives minVolume
            // (-80 by default), and 0.5 gives -40.
            flyingFastWindMixer.SetFloat(parameterName, minVolume * (1 - volumeCurve.Evaluate(normalizedSpeed)));
        }
    }
    #endregion
}
