// Stand-in for the Galaxy SDK: the listener of the client's operational state.
namespace Galaxy.Api
{
	/// <summary>
	/// Told when the client's operational state (signed in, logged on) changes.
	/// </summary>
	public abstract class IOperationalStateChangeListener : GalaxyTypeAwareListenerOperationalStateChange
	{
		/// <summary>Flags of the operational state.</summary>
		public enum OperationalState
		{
			OPERATIONAL_STATE_SIGNED_IN = 0x0001,
			OPERATIONAL_STATE_LOGGED_ON = 0x0002
		}

		/// <summary>The new state, a combination of <see cref="OperationalState"/> flags.</summary>
		public abstract void OnOperationalStateChanged(uint operationalState);
	}
}
