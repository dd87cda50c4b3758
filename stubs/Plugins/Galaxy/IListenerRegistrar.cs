// Stand-in for the Galaxy SDK: the registrar of listeners.
namespace Galaxy.Api
{
	/// <summary>
	/// Registers the listeners that receive notifications of each type.
	/// </summary>
	public class IListenerRegistrar
	{
		internal IListenerRegistrar()
		{
		}

		public void Register(ListenerType listenerType, IGalaxyListener listener)
		{
			GalaxyState.Register(listenerType, listener);
		}
	}
}
