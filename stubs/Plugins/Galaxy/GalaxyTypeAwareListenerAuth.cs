// Stand-in for the Galaxy SDK: the base of authentication listeners, which knows their listener type.
namespace Galaxy.Api
{
	/// <summary>
	/// A listener of type <see cref="ListenerType.AUTH"/>.
	/// </summary>
	public abstract class GalaxyTypeAwareListenerAuth : IGalaxyListener
	{
		public static ListenerType GetListenerType()
		{
			return ListenerType.AUTH;
		}
	}
}
