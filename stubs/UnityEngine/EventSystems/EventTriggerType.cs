// Part of the engine stand-in (UnityEngine.EventSystems): the kinds of event an EventTrigger
// entry listens for.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The event an <see cref="EventTrigger"/> entry listens for.
	/// </summary>
	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4,
		Drag = 5,
		Drop = 6,
		Scroll = 7,
		UpdateSelected = 8,
		Select = 9,
		Deselect = 10,
		Move = 11,
		InitializePotentialDrag = 12,
		BeginDrag = 13,
		EndDrag = 14,
		Submit = 15,
		Cancel = 16
	}
}
