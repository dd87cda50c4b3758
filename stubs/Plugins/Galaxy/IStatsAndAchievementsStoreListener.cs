// Stand-in for the Galaxy SDK: the listener of stats-and-achievements stores.
namespace Galaxy.Api
{
	/// <summary>
	/// Told whether the user's stats and achievements were stored.
	/// </summary>
	public abstract class IStatsAndAchievementsStoreListener : GalaxyTypeAwareListenerStatsAndAchievementsStore
	{
		/// <summary>Why the store failed.</summary>
		public enum FailureReason
		{
			FAILURE_REASON_UNDEFINED,
			FAILURE_REASON_CONNECTION_FAILURE
		}

		public abstract void OnUserStatsAndAchievementsStoreSuccess();

		public abstract void OnUserStatsAndAchievementsStoreFailure(FailureReason failureReason);
	}
}
