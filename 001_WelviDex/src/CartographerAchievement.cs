/*
 * Grants COMPLETED_MAP when an area unlock leaves every listed area unlocked. The object persists
 * across scenes. If a loading screen is showing, it waits in a coroutine until the screen is gone
 * before granting.
 */
using System.Collections;
using System.Linq;
using WelviDex.Achievements;
using UnityEngine;

public class CartographerAchievement : MonoBehaviour 
{
    [SerializeField] private Area[] areas;

    private IAchievementHandler achievementHandler;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);

        World.OnUnlocked += OnAreaUnlocked;
        achievementHandler = ServiceLocator.Resolve<IAchievementHandler>();
    }

    private void OnDestroy()
    {
        World.OnUnlocked -= OnAreaUnlocked;
    }

    private void OnAreaUnlocked(World.AreaUnlockedArgs args)
    {
        if (areas.Any(requiredArea => World.IsUnlocked(requiredArea) == false))
        {
            return;
        }

        // More than two unlocks are needed in this session: with SessionUnlocks at 2 nothing
        // happens, and at 3 the achievement is set.
        if (args.SessionUnlocks <= 2)
        {
            return;
        }

        if(LoadingScreen.IsOnLoadingScreen)
        {
            StartCoroutine(UnlockAfterLoadingScreen());
        }
        else
        {
            achievementHandler.SetAchievement("COMPLETED_MAP");
        }
    }

    private IEnumerator UnlockAfterLoadingScreen()
    {
        while(LoadingScreen.IsOnLoadingScreen)
        {
            // Waits one frame per check.
            yield return 0;
        } 

        achievementHandler.SetAchievement("COMPLETED_MAP");

        yield break;
    }
}
