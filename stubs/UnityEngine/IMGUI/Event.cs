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

		public Event(Event other)
		{
			type = other.type;
			mousePosition = other.mousePosition;
			delta = other.delta;
			button = other.button;
			clickCount = other.clickCount;
			keyCode = other.keyCode;
			character = other.character;
		}

		/// <summary>The event being handled (null outside OnGUI).</summary>
		public static Event current { get; set; }

		public EventType type { get; set; }

		public Vector2 mousePosition { get; set; }

		public Vector2 delta { get; set; }

		public int button { get; set; }

		public int clickCount { get; set; }

		public KeyCode keyCode { get; set; }

		public char character { get; set; }

		/// <summary>Marks the event handled.</summary>
		public void Use()
		{
			type = EventType.Used;
		}
	}
}
