// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when the scroll wheel moves over the object.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when the scroll wheel moves over the object.
	/// </summary>
	public interface IScrollHandler : IEventSystemHandler
	{
		void OnScroll(PointerEventData eventData);
	}
}
