// Stand-in for the Galaxy SDK: the base of stats-and-achievements retrieval listeners, which knows their listener type.
namespace Galaxy.Api
{
	/// <summary>
	/// A listener of type <see cref="ListenerType.USER_STATS_AND_ACHIEVEMENTS_RETRIEVE"/>.
	/// </summary>
	public abstract class GalaxyTypeAwareListenerUserStatsAndAchievementsRetrieve : IGalaxyListener
	{
		public static ListenerType GetListenerType()
		{
			return ListenerType.USER_STATS_AND_ACHIEVEMENTS_RETRIEVE;
		}
	}
}
