/*
 * Grants the Inspector-named achievement whenever Reward is called; subclasses choose the moment.
 * The handler is resolved in Awake, so it is ready by Start.
 */
using WelviDex.Achievements;
using UnityEngine;

public class RewardAchievement : MonoBehaviour
{
    [SerializeField] private string achievementName;
    private IAchievementHandler achievementHandler;

    protected virtual void Awake()
    {
        achievementHandler = ServiceLocator.Resolve<IAchievementHandler>();
    }

    protected virtual void Start()
    {
        
    }

    public void Reward()
    {
        achievementHandler.SetAchievement(achievementName);
    }
}
