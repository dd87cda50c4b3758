/*
 * Abstract IAchievementHandler that stores the repository for subclasses and owns the OnUpdated
 * event. Each achievement operation is abstract and returns a promise, so a backend can finish
 * asynchronously. Subclasses set Initialized and call RaiseOnUpdated to notify listeners.
 */
using System;
using WelviDex.Promises;

namespace WelviDex.Achievements
{
    public abstract class BaseAchievementHandler : IAchievementHandler
    {
        private readonly AchievementRepository repository;

        public abstract IPromise Initialize();
        public abstract IPromise SetAchievement(string achievementName);
        public abstract IPromise SetAchievement(int index);
        public abstract IPromise ClearAchievement(string achievementName);
        public abstract IPromise ClearAllAchievements();
        public abstract IPromise<Status> GetAchievementStatus(string achievementName);
        public abstract IPromise<Status> GetAchievementStatus(Achievement achievement);

        public event Action<AchievementManagerUpdatedEventArgs> OnUpdated;

        protected BaseAchievementHandler(AchievementRepository repository)
        {
            this.repository = repository;
        }

        public bool Initialized { get; protected set; }

        protected virtual void RaiseOnUpdated(AchievementManagerUpdatedEventArgs obj)
        {
            // Copying the delegate to a local before the null check means a listener that
            // unsubscribes between the check and the call cannot cause a null invocation.
            var onUpdated = OnUpdated;
            if (onUpdated != null)
            {
                onUpdated(obj);
            }
        }

        protected AchievementRepository Repository { get { return repository; } }
    }
}
