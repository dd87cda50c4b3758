// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a pointer button is released.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a pointer button is released.
	/// </summary>
	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
