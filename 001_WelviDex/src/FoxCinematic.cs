/*
 * Disables the triggers while the fox cinematic plays. On finish, it shows the fox, shows and
 * enables the player with movement held, parks the camera in manual mode at camLocation and starts
 * the dialogue. Done runs when the dialogue ends and undoes this: automatic camera with input,
 * movement started through Player's coroutine, triggers back on.
 */
using UnityEngine;

public class FoxCinematic : AbstractCinematic {
    [SerializeField]
    private DialoguerDialogues dialogue;
    [SerializeField]
    private CameraLocation camLocation;

    public GameObject foxNPC;
    public GameObject triggers;

    protected override void OnStartedPlaying() {
        base.OnStartedPlaying();
        if (triggers != null) {
            triggers.SetActive(false);
        }
    }
    
    protected override void OnFinishedPlaying(bool skipped) {
        base.OnFinishedPlaying(skipped);
        if (foxNPC != null) {
            foxNPC.SetActive(true);    
        }
        Player.Instance.enabled = true;
        Player.Instance.SetRenderers(true, false, true);
        Player.Instance.AllowMovement(false);
        CameraController.Instance.CurrentMode = CameraController.Mode.Manual;
        CameraController.Instance.Set(camLocation);
        CameraController.Instance.Camera.enabled = true;

        Dialoguer.StartDialogue(dialogue);
        // Both end events are hooked because either may close the dialogue. Done removes both, so
        // it runs once.
        Dialoguer.events.onEnded += Done;
        Dialoguer.events.onInstantlyEnded += Done;
    }

    public void Done() {
        Dialoguer.events.onEnded -= Done;
        Dialoguer.events.onInstantlyEnded -= Done;
        CameraController.Instance.CurrentMode = CameraController.Mode.Automatic;
        CameraController.Instance.TakesInput = true;
        Player.Instance.StartCoroutine(Player.Instance.AllowMovement(0.1f, true));

        if (triggers != null) {
            triggers.SetActive(true);
        }
    }

    /// <summary>
    /// Editor-only aid that draws the camera location when the object is selected.
    /// </summary>
    public void OnDrawGizmosSelected() {
        if (camLocation != null) {
            camLocation.Draw();
        }
    }
}
