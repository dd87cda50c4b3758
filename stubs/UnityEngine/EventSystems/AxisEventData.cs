// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the data of a navigation move.
namespace UnityEngine.EventSystems
{
	/// <summary>The data of a navigation move.</summary>
	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem)
		{
			moveVector = Vector2.zero;
			moveDir = MoveDirection.None;
		}

		public Vector2 moveVector { get; set; }

		public MoveDirection moveDir { get; set; }
	}
}
