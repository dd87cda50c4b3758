// Stand-in for the Galaxy SDK: the base of every listener.
namespace Galaxy.Api
{
	/// <summary>
	/// A receiver of Galaxy notifications, registered through GalaxyInstance.ListenerRegistrar().
	/// </summary>
	public abstract class IGalaxyListener
	{
	}
}
