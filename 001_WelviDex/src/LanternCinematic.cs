/*
 * When the cinematic finishes, disables the music trigger, resets the music handler to the
 * after-cutscene zone and starts the constant screen shake. Two seconds later it shows the lantern
 * tutorial above other canvases and re-enables and shows the player. The first lantern toggle to
 * showing hides the tutorial, restores the canvas order, fires the statue trigger, allows
 * movement, fades in from black and detaches the handler.
 */
using System.Collections;
using UnityEngine;

public class LanternCinematic : AbstractCinematic {
    [SerializeField]
    private AnimatorTrigger statueRazeTrigger;
    [SerializeField]
    private MusicHandler.MusicZone musicZoneAfterCutscene;
    [SerializeField]
    private GameObject musicZoneTrigger;
    [SerializeField]
    private string lanternTutorialKey;
    [SerializeField]
    private ConstantScreenShakeContainer constantScreenShake;
    
    private TutorialAssistant assistant;

    //It doesn't get to the end otherwise
    private Canvas assistantCanvas;
    /// <summary>
    /// Saved just before the canvas is raised to 999 and written back when the lantern is shown;
    /// only used when a canvas was found.
    /// </summary>
    private int prevSortingOrder;
    
    private MusicHandler musicHandler;

    private void Start() {
        // May find no assistant; every later use checks for null.
        assistant = FindObjectOfType<TutorialAssistant>();
        if (assistant != null) {
            assistantCanvas = assistant.GetComponentInParent<Canvas>();
        }
        musicHandler = Singleton<MusicHandler>.Instance;
    }
    
    protected override void OnFinishedPlaying(bool skipped) {
        // WaitForSeconds counts scaled time, so a time scale of zero holds the tutorial back.
        StartCoroutine(DoLanternTutorial(2f));

        if (musicZoneTrigger != null) {
            musicZoneTrigger.SetActive(false);
        }

        if (musicHandler != null) {
            musicHandler.Reset();
            musicHandler.AddZone(musicZoneAfterCutscene);
        }
        constantScreenShake.StartScreenshake();
    }

    private IEnumerator DoLanternTutorial(float delay) {
        yield return new WaitForSeconds(delay);
        
        if (assistant != null) {
            assistant.ShowLayout(LocalizationUtility.Translate(lanternTutorialKey), Tutorial.TutorialPart.Lantern, string.Empty);    
        }

        if (assistantCanvas != null) {
            prevSortingOrder = assistantCanvas.sortingOrder;
            assistantCanvas.sortingOrder = 999;
        }
        
        Player.Instance.enabled = true;
        Player.Instance.SetRenderers(true, false, true);
        // Subscribed only after the delay, so lantern toggles during the first two seconds are not
        // seen.
        Player.Instance.OnLanternToggle += OnPlayerLanternToggle;
    }

    private void OnPlayerLanternToggle(Player.LanternToggledEventArgs args) {
        // Hiding the lantern is ignored and keeps the handler attached until it is shown.
        if (args.IsShowing) {
            if (assistant != null) {
                assistant.Hide();
            }

            if (assistantCanvas != null) {
                assistantCanvas.sortingOrder = prevSortingOrder;
            }
            
            statueRazeTrigger.SetTrigger();
            Player.Instance.MovementAllowed = true;
            ScreenFade.FadeAlpha(1, 0, .35f, Color.black);

            Player.Instance.OnLanternToggle -= OnPlayerLanternToggle;
        }
    }
}
