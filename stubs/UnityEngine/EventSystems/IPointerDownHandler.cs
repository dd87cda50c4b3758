// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a pointer button goes down on the object.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a pointer button goes down on the object.
	/// </summary>
	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
