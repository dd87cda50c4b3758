using System;
using WelviDex.Promises;

namespace WelviDex.Achievements
{
    /// <summary>
    /// Unlocks and clears the platform's achievements.
    /// </summary>
    public interface IAchievementHandler
    {
        bool Initialized { get; }

        event Action<AchievementManagerUpdatedEventArgs> OnUpdated;

        /// <summary>
        /// Each call returns a promise, so its outcome is known only when that promise settles, not
        /// when the call returns.
        /// </summary>
        IPromise Initialize();

        IPromise SetAchievement(string achievementName);

        IPromise SetAchievement(int index);

        IPromise ClearAchievement(string achievementName);

        IPromise ClearAllAchievements();

        IPromise<Status> GetAchievementStatus(string achievementName);

        IPromise<Status> GetAchievementStatus(Achievement achievement);
    }
}
