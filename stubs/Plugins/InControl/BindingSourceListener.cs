// Stand-in for InControl: what listens for the next binding the player gives (a key, a control, a mouse button).
namespace InControl
{
	/// <summary>
	/// Watches the input, once per update while an action listens for a binding, and answers the
	/// binding the player gave (or null while there is none yet).
	/// </summary>
	public interface BindingSourceListener
	{
		/// <summary>Starts watching afresh.</summary>
		void Reset();

		BindingSource Listen(BindingListenOptions listenOptions, InputDevice device);
	}
}
