// Stand-in for the Galaxy SDK: the entry point (Init, Shutdown, ProcessData and the interfaces) and
// the SDK's errors. Any credentials start it; the answers to requests are delivered by ProcessData.
using System;

namespace Galaxy.Api
{
	/// <summary>
	/// The Galaxy peer. Init starts it; requests made through its interfaces are answered through the
	/// registered listeners on the next ProcessData.
	/// </summary>
	public class GalaxyInstance
	{
		private static readonly IListenerRegistrar registrar = new IListenerRegistrar();
		private static readonly IUser user = new IUser();
		private static readonly IStats stats = new IStats();
		private static readonly IStorage storage = new IStorage();

		/// <summary>Starts the peer; a second Init without Shutdown throws InvalidStateError.</summary>
		public static void Init(string clientID, string clientSecret)
		{
			if (GalaxyState.initialized)
			{
				throw new InvalidStateError("Galaxy Peer already initialized");
			}

			GalaxyState.initialized = true;
			GalaxyState.signedIn = false;
		}

		/// <summary>Stops the peer: the user is signed out and undelivered answers are dropped.</summary>
		public static void Shutdown()
		{
			GalaxyState.initialized = false;
			GalaxyState.signedIn = false;
			GalaxyState.DropPending();
		}

		/// <summary>Delivers the pending answers to the registered listeners (does nothing before Init).</summary>
		public static void ProcessData()
		{
			if (GalaxyState.initialized)
			{
				GalaxyState.Deliver();
			}
		}

		public static IListenerRegistrar ListenerRegistrar()
		{
			return registrar;
		}

		public static IUser User()
		{
			return user;
		}

		public static IStats Stats()
		{
			return stats;
		}

		public static IStorage Storage()
		{
			return storage;
		}

		/// <summary>The base of the SDK's errors.</summary>
		public class Error : ApplicationException
		{
			public Error(string message) : base(message)
			{
			}
		}

		/// <summary>A call made in a state that does not allow it (not initialized, not signed in).</summary>
		public class InvalidStateError : Error
		{
			public InvalidStateError(string message) : base(message)
			{
			}
		}
	}
}
