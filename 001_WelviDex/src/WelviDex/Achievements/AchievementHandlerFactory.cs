/*
 * Builds the Galaxy-backed achievement handler over a given repository, and creates a GameObject
 * hosting HeroStatsManager that survives scene loads.
 */
using UnityEngine;

namespace WelviDex.Achievements
{
    public static class AchievementHandlerFactory
    {
        public static IAchievementHandler CreateHandler(AchievementRepository repository)
        {
            IAchievementHandler galaxyHandler = new GalaxyAchievementHandler(repository);
            return galaxyHandler;
        }

        public static void CreateStatsManager()
        {
            GameObject statsManagerGo = new GameObject("__HeroStatsManager");
            statsManagerGo.AddComponent<global::HeroStatsManager>();
            // Each call creates one more such GameObject; none is reused.
            Object.DontDestroyOnLoad(statsManagerGo);
        }
    }
}
