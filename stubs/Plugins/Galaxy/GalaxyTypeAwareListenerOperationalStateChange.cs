// Stand-in for the Galaxy SDK: the base of operational state listeners, which knows their listener type.
namespace Galaxy.Api
{
	/// <summary>
	/// A listener of type <see cref="ListenerType.OPERATIONAL_STATE_CHANGE"/>.
	/// </summary>
	public abstract class GalaxyTypeAwareListenerOperationalStateChange : IGalaxyListener
	{
		public static ListenerType GetListenerType()
		{
			return ListenerType.OPERATIONAL_STATE_CHANGE;
		}
	}
}
