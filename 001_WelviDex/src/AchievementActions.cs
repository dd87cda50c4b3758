/*
 * Lets scene events set or clear one serialized achievement through an IAchievementHandler taken
 * from the ServiceLocator in Awake. Set and Clear use that handler, so they work only after Awake
 * has run.
 */
using UnityEngine;
using WelviDex.Achievements;

public class AchievementActions : MonoBehaviour {
    [SerializeField]
    private Achievement achievement;

    private IAchievementHandler achievementHandler;

    private void Awake()
    {
        achievementHandler = ServiceLocator.Resolve<IAchievementHandler>();
    }

    public void Set()
    {
        achievementHandler.SetAchievement(achievement.APIName);
    }

    public void Clear()
    {
        achievementHandler.ClearAchievement(achievement.APIName);
    }

    public void SetAchievementName(Achievement achievement)
    {
        this.achievement = achievement;
    }
}
