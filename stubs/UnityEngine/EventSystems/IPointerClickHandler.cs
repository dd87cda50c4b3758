// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a pointer button is pressed and released on the object.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a pointer button is pressed and released on the object.
	/// </summary>
	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
