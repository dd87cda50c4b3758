/*
 * Plays the attached CinemaPlayer's sequence when the NPC finishes speaking, but only once
 * questReference resolves. Until then it listens to QuestManager's quest-set and graph-updated
 * events and checks again on each one. The speaking handler removes itself, so one finished speech
 * starts one play.
 */
using UnityEngine;
using Quests;

public class DeerCinematic : AbstractCinematic {
    [SerializeField]
    private AbstractNPC npc;
    [SerializeField]
    private QuestReference questReference;
    
    private void Start() {
        // Without an npc nothing is subscribed and the cinematic never plays from here.
        if (npc == null) {
            return;
        }
        if (QuestManager.Resolve(questReference)) {
            //Force subscription so if we exit the dialogue, we still recieve the event
            npc.OnFinishedSpeaking -= NpcOnFinishedSpeaking;
            npc.OnFinishedSpeaking += NpcOnFinishedSpeaking;
        }
        else {
            // These quest listeners stay attached until OnDestroy, even after the quest resolves.
            QuestManager.OnGraphUpdated += OnQuestGraphUpdated;
            QuestManager.OnSetQuest += OnQuestSet;
        }
    }
    
    private void OnDestroy() {
        QuestManager.OnGraphUpdated -= OnQuestGraphUpdated;
        QuestManager.OnSetQuest -= OnQuestSet;
    }

    private void OnQuestSet(Quest quest) {
        CheckQuestDone();
    }

    private void OnQuestGraphUpdated(QuestGraph questGraph, Quest quest, Quest connectedQuest) {
        CheckQuestDone();
    }
    
    /// <summary>
    /// May run on many quest events; the remove-then-add keeps a single handler however often it
    /// passes.
    /// </summary>
    private void CheckQuestDone(){
        if (QuestManager.Resolve(questReference)) {
            //Force subscription so if we exit the dialogue, we still recieve the event
            npc.OnFinishedSpeaking -= NpcOnFinishedSpeaking;
            npc.OnFinishedSpeaking += NpcOnFinishedSpeaking;
        }
    }

    private void NpcOnFinishedSpeaking(AbstractNPC npc) {
        npc.OnFinishedSpeaking -= NpcOnFinishedSpeaking;
        CinemaPlayer.PlaySequence();
        CinemaPlayer.OnFinishedPlaying += OnCinemaDone;
    }

    private void OnCinemaDone(bool b) {
        CinemaPlayer.OnFinishedPlaying -= OnCinemaDone;
    }
}
