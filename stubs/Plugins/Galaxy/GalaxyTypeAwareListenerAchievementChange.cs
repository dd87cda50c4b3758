// Stand-in for the Galaxy SDK: the base of achievement change listeners, which knows their listener type.
namespace Galaxy.Api
{
	/// <summary>
	/// A listener of type <see cref="ListenerType.ACHIEVEMENT_CHANGE"/>.
	/// </summary>
	public abstract class GalaxyTypeAwareListenerAchievementChange : IGalaxyListener
	{
		public static ListenerType GetListenerType()
		{
			return ListenerType.ACHIEVEMENT_CHANGE;
		}
	}
}
