// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a dragged object is dropped on the object.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a dragged object is dropped on the object.
	/// </summary>
	public interface IDropHandler : IEventSystemHandler
	{
		void OnDrop(PointerEventData eventData);
	}
}
