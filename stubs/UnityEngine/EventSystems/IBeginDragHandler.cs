// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a drag starts.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a drag starts.
	/// </summary>
	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
