// Part of the engine stand-in (UnityEngine): an immediate-mode GUI event. The stand-in sends no GUI
// events, so there is no current one unless a caller sets it.
namespace UnityEngine
{
	/// <summary>
	/// An immediate-mode GUI event: its kind, key and mouse state.
	/// </summary>
	public sealed class Event
	{
		public Event()
		{
		}

		/// <summary>The event being handled (null outside OnGUI).</summary>
		public static Event current { get; set; }

		public EventType type { get; set; }
	}
}
