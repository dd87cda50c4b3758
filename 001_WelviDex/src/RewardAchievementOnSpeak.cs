/*
 * Rewards the achievement each time the assigned NPC starts speaking, and unsubscribes when
 * destroyed.
 */
using UnityEngine;

public class RewardAchievementOnSpeak : RewardAchievement
{
    [SerializeField] private SpeakingNPC npc;

    protected override void Start()
    {
        npc.OnStartedSpeaking += OnNPCStartedSpeaking;
    }

    private void OnNPCStartedSpeaking(AbstractNPC abstractNpc)
    {
        Reward();
    }

    void OnDestroy()
    {
        npc.OnStartedSpeaking -= OnNPCStartedSpeaking;
    }
}
