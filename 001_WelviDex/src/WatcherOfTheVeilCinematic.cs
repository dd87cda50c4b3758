/*
 * Hides the interaction object when the CinematicNPC starts speaking. When the NPC finishes, it
 * plays the CinemaPlayer sequence once and sends "completedNorthQuestline" to analytics. When the
 * cinematic ends, it updates the temple count, loads CinematicScene additively and activates the
 * corruption object.
 */
using WelviDex;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WatcherOfTheVeilCinematic : GodCinematic {
    [SerializeField]
    private CinematicNPC npc;
    [SerializeField]
    private BaseInteraction interacter;

    private void Start() {
        if (npc != null) {
            npc.OnStartedSpeaking += NpcOnStartedSpeaking;
            npc.OnFinishedSpeaking += NpcOnFinishedSpeaking;
        }
    }

    private void NpcOnStartedSpeaking(AbstractNPC npc) {
        if (interacter != null) {
            interacter.gameObject.SetActive(false);
        }
    }

    private void NpcOnFinishedSpeaking(AbstractNPC npc) {
        npc.OnFinishedSpeaking -= NpcOnFinishedSpeaking;
        CinemaPlayer.PlaySequence();
        CinemaPlayer.OnFinishedPlaying += OnCinemaDone;
        AnalyticsDispatch.SendEvent("completedNorthQuestline");
    }

    private void OnCinemaDone(bool b) {
        CinemaPlayer.OnFinishedPlaying -= OnCinemaDone;
        TempleQuestUtility.SetAmountOfTemplesDone();
        SceneManager.LoadScene(CinematicScene, LoadSceneMode.Additive);
        ActivateCorruption();
    }
}
