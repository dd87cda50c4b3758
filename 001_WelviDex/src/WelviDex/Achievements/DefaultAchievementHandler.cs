/*
 * Handler with no backend. Initialize resolves at once, so startup can continue. Every set, clear
 * and status request returns a promise already rejected with NotSupportedException, so callers see
 * the lack of support through their rejection path instead of a thrown exception.
 */
using System;
using WelviDex.Promises;

namespace WelviDex.Achievements
{
    public class DefaultAchievementHandler : BaseAchievementHandler
    {
        public DefaultAchievementHandler(AchievementRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Initialized is left false because nothing in this class sets it.
        /// </summary>
        public override IPromise Initialize()
        {
            return Promise.Resolved();
        }

        public override IPromise SetAchievement(string achievementName)
        {
            return Promise.Rejected(new NotSupportedException());
        }

        public override IPromise SetAchievement(int index)
        {
            return Promise.Rejected(new NotSupportedException());
        }

        public override IPromise ClearAchievement(string achievementName)
        {
            return Promise.Rejected(new NotSupportedException());
        }

        public override IPromise ClearAllAchievements()
        {
            return Promise.Rejected(new NotSupportedException());
        }

        public override IPromise<Status> GetAchievementStatus(string achievementName)
        {
            return Promise<Status>.Rejected(new NotSupportedException());
        }

        public override IPromise<Status> GetAchievementStatus(Achievement achievement)
        {
            return Promise<Status>.Rejected(new NotSupportedException());
        }
    }
}
