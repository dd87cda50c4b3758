/*
 * Grants TALK_TO_SPIRIT_ANIMALS once every referenced quest resolves to true. The object survives
 * scene loads and rechecks on each quest set or quest graph update. After the condition holds, the
 * achievement is requested again on every later event.
 */
using Quests;
using System.Linq;
using WelviDex.Achievements;
using UnityEngine;

public class AttunedWithSpiritsAchievement : MonoBehaviour
{
    [SerializeField] private QuestReference[] quests;

    private IAchievementHandler achievementHandler;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);

        QuestManager.OnSetQuest += OnSetQuest;
        QuestManager.OnGraphUpdated += OnGraphUpdated;
        achievementHandler = ServiceLocator.Resolve<IAchievementHandler>();
    }

    private void OnDestroy()
    {
        QuestManager.OnSetQuest -= OnSetQuest;
        QuestManager.OnGraphUpdated -= OnGraphUpdated;
    }

    private void OnGraphUpdated(QuestGraph questGraph, Quest quest, Quest connectedQuest)
    {
        CheckRequirements();
    }

    private void OnSetQuest(Quest quest)
    {
        CheckRequirements();
    }

    private void CheckRequirements()
    {
        // With an empty quests array, Any is false, so the first event grants the achievement.
        if( quests.Any(questRef => QuestManager.Resolve(questRef) == false) )
        {
            return;
        }

        achievementHandler.SetAchievement("TALK_TO_SPIRIT_ANIMALS");
    }
}
