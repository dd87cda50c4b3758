// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when the pointer moves during a drag.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when the pointer moves during a drag.
	/// </summary>
	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
