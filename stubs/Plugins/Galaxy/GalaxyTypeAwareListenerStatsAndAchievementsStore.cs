// Stand-in for the Galaxy SDK: the base of stats-and-achievements store listeners, which knows their listener type.
namespace Galaxy.Api
{
	/// <summary>
	/// A listener of type <see cref="ListenerType.STATS_AND_ACHIEVEMENTS_STORE"/>.
	/// </summary>
	public abstract class GalaxyTypeAwareListenerStatsAndAchievementsStore : IGalaxyListener
	{
		public static ListenerType GetListenerType()
		{
			return ListenerType.STATS_AND_ACHIEVEMENTS_STORE;
		}
	}
}
