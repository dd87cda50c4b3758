/*
 * Initialize only talks to Galaxy when the platform service is started and the user handle is
 * valid; otherwise it marks itself initialized and resolves at once. When it does talk to Galaxy,
 * it creates the callback objects and requests the user's stats. The retrieve answer resolves the
 * init promise whether it succeeded or failed. Set and clear each call the stats interface and
 * then store, and the store answer settles whichever set or clear is pending. Clearing all
 * achievements and reading status are not supported and return rejected promises.
 */
using System;
using WelviDex.Promises;
using WelviDex.Logger;
using WelviDex.Users;

namespace WelviDex.Achievements
{
	/// <summary>
	/// Unlocks achievements through the Galaxy stats interface. Only one set and one clear request
	/// can be pending at a time, and each is tracked by its own promise, which the store's answer
	/// settles.
	/// </summary>
	public class GalaxyAchievementHandler : BaseAchievementHandler
	{
		/// <summary>
		/// Kept for SetAchievement(int), which maps an index to its API name.
		/// </summary>
		private AchievementRepository repository;

		private GalaxyPlatformSystem galaxySystem;
		/// <summary>
		/// Created only in Initialize when Galaxy is usable, and held in fields for as long as the
		/// handler lives.
		/// </summary>
		private GalaxyRetrieverCallbacks retrieverCallbacks;
		private GalaxyStorerCallbacks storerCallbacks;
		private GalaxyAchievementCallbacks achievementCallbacks;

		/// <summary>
		/// Assigned only when Initialize talks to Galaxy.
		/// </summary>
		private Promise initPromise;
		private Promise setPromise;
		private Promise clearPromise;

		public GalaxyAchievementHandler(AchievementRepository repository) : base(repository)
		{
			this.repository = repository;
			Logger.Logger.Log("Created GOG Galaxy Achievement Handler.");
		}

		private void AchievementUnlocked(string name)
		{
		}

		private void StoreSuccess()
		{
			Log("Galaxy Achievements: Store Success");

			// A store can complete when no set is pending, for example after a clear, so the null
			// checks keep that from throwing.
			if (setPromise != null)
			{
				setPromise.Resolve();
				setPromise = null;
			}

			// If a set and a clear are both pending, one store answer settles both.
			if (clearPromise != null)
			{
				clearPromise.Resolve();
				clearPromise = null;
			}
		}

		private void StoreFailure(Galaxy.Api.IStatsAndAchievementsStoreListener.FailureReason failureReason)
		{
			Log("Galaxy Achievements: Store Failure");

			if (setPromise != null)
			{
				setPromise.Reject(new FailedToUpdateAchievementException());
				setPromise = null;
			}

			if (clearPromise != null)
			{
				clearPromise.Reject(new FailedToUpdateAchievementException());
				clearPromise = null;
			}
		}

		private void RetrieveSuccess()
		{
			Initialized = true;

			initPromise.Resolve();
		}

		private void RetrieveFailure(Galaxy.Api.IUserStatsAndAchievementsRetrieveListener.FailureReason failureReason)
		{
			// A failed retrieve still counts as initialized and resolves the promise, so callers
			// of Initialize never see a failure from this path.
			Initialized = true;

			initPromise.Resolve();
		}


		public override IPromise Initialize()
		{
			IPlatformSystem platformSystem = ServiceLocator.Resolve<IPlatformSystem>();
			galaxySystem = platformSystem as GalaxyPlatformSystem;

			IUserHandle userHandle = ServiceLocator.Resolve<IUserHandle>();
			GalaxyUserHandle galaxyUserHandle = userHandle as GalaxyUserHandle;

			bool shouldInitialize = true;

			if (!galaxySystem.IsStarted)
			{
				Log("Skipping achievement initialization since the Galaxy service isn't running");
				shouldInitialize = false;
			}

			if (!galaxyUserHandle.Valid)
			{
				// An invalid user handle also skips Galaxy, without writing a log line.
				shouldInitialize = false;
			}

			if (shouldInitialize)
			{
				retrieverCallbacks = new GalaxyRetrieverCallbacks(RetrieveSuccess, RetrieveFailure);
				storerCallbacks = new GalaxyStorerCallbacks(StoreSuccess, StoreFailure);
				achievementCallbacks = new GalaxyAchievementCallbacks(AchievementUnlocked);

				return RetrieveStatsAndAchievements();
			}
			else
			{
				Initialized = true;
				return Promise.Resolved();
			}
		}

		private IPromise RetrieveStatsAndAchievements()
		{
			try
			{
				initPromise = new Promise();
				// The answer arrives later through the retriever callbacks, which settle
				// initPromise.
				Galaxy.Api.GalaxyInstance.Stats().RequestUserStatsAndAchievements();

				return initPromise;
			}
			catch (Galaxy.Api.GalaxyInstance.Error error)
			{
				// A Galaxy error thrown by the request comes back as a rejected promise rather
				// than as an exception.
				return Promise.Rejected(error);
			}
		}

		public override IPromise SetAchievement(string achievementName)
		{
			if (setPromise != null)
			{
				// A second set while one is pending is refused at once: two quick calls return one
				// pending promise and one rejected promise.
				return Promise.Rejected(new FailedToUpdateAchievementException());
			}

			setPromise = new Promise();

			try
			{
				Galaxy.Api.GalaxyInstance.Stats().SetAchievement(achievementName);
				// The store answer arrives later in StoreSuccess or StoreFailure, which settle
				// setPromise.
				Galaxy.Api.GalaxyInstance.Stats().StoreStatsAndAchievements();
			}
			catch (Galaxy.Api.GalaxyInstance.InvalidStateError error)
			{
				// setPromise is cleared before the reject, so later SetAchievement calls are accepted.
				Promise failed = setPromise;
				setPromise = null;
				failed.Reject(error);
				return failed;
			}

			return setPromise;
		}

		public override IPromise SetAchievement(int index)
		{
			Achievement achievement;
			// An index the repository does not know rejects without touching Galaxy or setPromise.
			if (repository.TryGetAchievement(index, out achievement))
			{
				return SetAchievement(achievement.APIName);
			}
			else
			{
				return Promise.Rejected(new FailedToUpdateAchievementException());
			}
		}

		public override IPromise ClearAchievement(string achievementName)
		{
			if (clearPromise != null)
			{
				return Promise.Rejected(new FailedToUpdateAchievementException());
			}

			clearPromise = new Promise();

			try
			{
				Galaxy.Api.GalaxyInstance.Stats().ClearAchievement(achievementName);
				Galaxy.Api.GalaxyInstance.Stats().StoreStatsAndAchievements();
			}
			catch (Galaxy.Api.GalaxyInstance.InvalidStateError error)
			{
				// Mirrors SetAchievement: clearing the field first keeps later clears from being
				// refused.
				Promise failed = clearPromise;
				clearPromise = null;
				failed.Reject(error);
				return failed;
			}

			return clearPromise;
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
			// Forwards the API name, so this overload rejects the same way.
			return GetAchievementStatus(achievement.APIName);
		}

		private void Log(string message)
		{
			Logger.Logger.Log("[Galaxy Achievement Handler] " + message);
		}
	}

	public class AchievementManagerUpdatedEventArgs : EventArgs
	{
		public AchievementManagerUpdatedEventArgs()
		{
		}
	}
}
