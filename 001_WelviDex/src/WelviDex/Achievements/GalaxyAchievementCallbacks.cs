/*
 * Adapters that turn Galaxy API listener callbacks into plain delegates: one for retrieving user
 * stats and achievements, one for storing them, and one for achievement unlocks. Each adapter
 * registers itself with the Galaxy listener registrar in its constructor, so creating an instance
 * is enough to start receiving callbacks. Each callback forwards to its delegate only when one was
 * supplied, so every delegate may be left null.
 */
using System;
using Galaxy.Api;

namespace WelviDex.Achievements
{
    public class GalaxyRetrieverCallbacks : IUserStatsAndAchievementsRetrieveListener
    {
        private readonly Action retrieveSuccess;
        private readonly Action<IUserStatsAndAchievementsRetrieveListener.FailureReason> retrieveFailure;

        public GalaxyRetrieverCallbacks(Action retrieveSuccess = null,
                                        Action<IUserStatsAndAchievementsRetrieveListener.FailureReason> retrieveFailure =null)
        {
            this.retrieveSuccess = retrieveSuccess;
            this.retrieveFailure = retrieveFailure;
            // The type-aware listener type tells the registrar which callback family this object
            // handles; here it is stats and achievements retrieval.
            GalaxyInstance.ListenerRegistrar().Register(GalaxyTypeAwareListenerUserStatsAndAchievementsRetrieve.GetListenerType(), this);
        }

        /// <summary>
        /// The user ID is dropped, and the success delegate is called with no arguments.
        /// </summary>
        public override void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID)
        {
            if (retrieveSuccess != null)
            {
                retrieveSuccess();
            }
        }

        /// <summary>
        /// Only the failure reason reaches the delegate; the user ID is dropped.
        /// </summary>
        public override void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, IUserStatsAndAchievementsRetrieveListener.FailureReason failureReason)
        {
            if (retrieveFailure != null)
            {
                retrieveFailure(failureReason);
            }
        }
    }

    public class GalaxyStorerCallbacks : IStatsAndAchievementsStoreListener
    {
        private readonly Action storeSuccess;
        private readonly Action<IStatsAndAchievementsStoreListener.FailureReason> storeFailure;

        public GalaxyStorerCallbacks(Action storeSuccess = null, Action<IStatsAndAchievementsStoreListener.FailureReason> storeFailure =null)
        {
            this.storeSuccess = storeSuccess;
            this.storeFailure = storeFailure;
            // Registers for store results under the store listener type as soon as the object is
            // built.
            GalaxyInstance.ListenerRegistrar().Register(GalaxyTypeAwareListenerStatsAndAchievementsStore.GetListenerType(), this);
        }

        public override void OnUserStatsAndAchievementsStoreSuccess()
        {
            if (storeSuccess != null)
            {
                storeSuccess();
            }
        }

        /// <summary>
        /// Passes the failure reason on so the caller can decide how to report a failed store.
        /// </summary>
        public override void OnUserStatsAndAchievementsStoreFailure(IStatsAndAchievementsStoreListener.FailureReason failureReason)
        {
            if (storeFailure != null)
            {
                storeFailure(failureReason);
            }
        }
    }

    public class GalaxyAchievementCallbacks : IAchievementChangeListener
    {
        private readonly Action<string> achievementUnlocked;

        public GalaxyAchievementCallbacks(Action<string> achievementUnlocked = null)
        {
            this.achievementUnlocked = achievementUnlocked;
            // Registers for achievement change notifications as soon as the object is built.
            GalaxyInstance.ListenerRegistrar().Register(GalaxyTypeAwareListenerAchievementChange.GetListenerType(), this);
        }

        /// <summary>
        /// Forwards the name Galaxy reports for the unlocked achievement unchanged.
        /// </summary>
        public override void OnAchievementUnlocked(string name)
        {
            if (achievementUnlocked != null)
            {
                achievementUnlocked(name);
            }
        }
    }
}
