/*
 * Plays the opening: it keeps the screen black and the player frozen across the next level load,
 * runs a dialogue, then fades in and plays a cinema sequence. Awake turns off the Teleporter's
 * unfreeze-on-load and subscribes to its level-loaded event. The load handler freezes and hides
 * the player, parks the camera, and starts the dialogue. Finishing or skipping the dialogue starts
 * the fade-in and the cinema; the cinema's end turns unfreezing back on and destroys this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Intro : MonoBehaviour
{
    [SerializeField]
    private DialoguerDialogues dialogue;

    [SerializeField]
    private CinemaPlayer cinemaPlayer;

    private ScreenFade camFade;

    private void Awake()
    {
        this.camFade = ScreenFade.Create("IntroFade", -1);
        // Covers the screen in black at once; OnDialogueFinished reverses it over 3 seconds.
        this.camFade.Fade(0f, 1f, 0f, Color.black);
        Singleton<Teleporter>.Instance.UnfreezePlayerOnLoad = false;
        Singleton<Teleporter>.Instance.OnAfterLevelLoaded += this.OnLevelFinishedLoading;
        this.GetComponent<FadeMixerVolume>().FadeMixer();
    }

    private void OnDestroy()
    {
        WelviDex.Logger.Logger.Log("Intro OnDestroy");
        // The null check covers the Teleporter already being gone; restoring unfreeze here means a
        // destroyed intro does not leave later loads keeping the player frozen.
        if (Singleton<Teleporter>.Instance != null)
        {
            Singleton<Teleporter>.Instance.OnAfterLevelLoaded -= this.OnLevelFinishedLoading;
            Singleton<Teleporter>.Instance.UnfreezePlayerOnLoad = true;
        }
    }

    private void OnLevelFinishedLoading(Scene scene)
    {
        // Unsubscribes itself first, so this setup runs for one level load only.
        Singleton<Teleporter>.Instance.OnAfterLevelLoaded -= this.OnLevelFinishedLoading;

        var player = Player.Instance;
        if (player != null)
        {
            player.ResetVelocity();
            player.MovementAllowed = false;
            player.SetRenderers(false, false, false);
            player.enabled = false;
            Singleton<CameraController>.Instance.enabled = false;
            Singleton<CameraController>.Instance.SetPosition(player.transform.position);
            Singleton<CameraController>.Instance.InstantSnapBehind();
        }

        Dialoguer.events.onEnded += this.OnDialogueFinished;
        Dialoguer.events.onInstantlyEnded += this.OnDialogueFinished;
        Dialoguer.StartDialogue(this.dialogue);
    }

    private void OnDialogueFinished()
    {
        Dialoguer.events.onEnded -= this.OnDialogueFinished;
        Dialoguer.events.onInstantlyEnded -= this.OnDialogueFinished;
        this.camFade.Fade(1f, 0f, 3f, Color.black);
        this.cinemaPlayer.PlaySequence();
        this.cinemaPlayer.OnFinishedPlaying += this.OnCinemaDone;
    }

    private void OnCinemaDone(bool result)
    {
        this.cinemaPlayer.OnFinishedPlaying -= this.OnCinemaDone;
        Singleton<Teleporter>.Instance.UnfreezePlayerOnLoad = true;
        Destroy(this.gameObject);
    }
}
