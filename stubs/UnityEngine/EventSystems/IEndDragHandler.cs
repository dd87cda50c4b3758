// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a drag ends.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a drag ends.
	/// </summary>
	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
