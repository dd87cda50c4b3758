// Stand-in for the Galaxy SDK: the listener of a user's stats-and-achievements retrieval.
namespace Galaxy.Api
{
	/// <summary>
	/// Told whether a user's stats and achievements were retrieved.
	/// </summary>
	public abstract class IUserStatsAndAchievementsRetrieveListener : GalaxyTypeAwareListenerUserStatsAndAchievementsRetrieve
	{
		/// <summary>Why the retrieval failed.</summary>
		public enum FailureReason
		{
			FAILURE_REASON_UNDEFINED,
			FAILURE_REASON_CONNECTION_FAILURE
		}

		public abstract void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID);

		public abstract void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, FailureReason failureReason);
	}
}
