// Stand-in for the Galaxy SDK: the user interface (sign-in and the user's ID).
namespace Galaxy.Api
{
	/// <summary>
	/// Signs the user in; the result reaches the auth and operational-state listeners on the next
	/// ProcessData.
	/// </summary>
	public class IUser
	{
		internal IUser()
		{
		}

		public void SignIn()
		{
			GalaxyState.RequireInitialized();
			GalaxyState.Post(() =>
			{
				GalaxyState.signedIn = true;
				GalaxyState.Notify<IAuthListener>(ListenerType.AUTH, l => l.OnAuthSuccess());
				uint state = (uint)(IOperationalStateChangeListener.OperationalState.OPERATIONAL_STATE_SIGNED_IN | IOperationalStateChangeListener.OperationalState.OPERATIONAL_STATE_LOGGED_ON);
				GalaxyState.Notify<IOperationalStateChangeListener>(ListenerType.OPERATIONAL_STATE_CHANGE, l => l.OnOperationalStateChanged(state));
			});
		}

		/// <summary>The signed-in user's ID (0 before sign-in).</summary>
		public GalaxyID GetGalaxyID()
		{
			GalaxyState.RequireInitialized();
			return new GalaxyID(GalaxyState.signedIn ? GalaxyHost.UserId : 0UL);
		}
	}
}
