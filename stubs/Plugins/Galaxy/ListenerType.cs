// Stand-in for the Galaxy SDK: the kinds of listener the registrar takes.
namespace Galaxy.Api
{
	/// <summary>
	/// The kind of notification a listener is registered for.
	/// </summary>
	public enum ListenerType
	{
		AUTH,
		OPERATIONAL_STATE_CHANGE,
		USER_STATS_AND_ACHIEVEMENTS_RETRIEVE,
		STATS_AND_ACHIEVEMENTS_STORE,
		ACHIEVEMENT_CHANGE
	}
}
