// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when the pointer leaves the object.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when the pointer leaves the object.
	/// </summary>
	public interface IPointerExitHandler : IEventSystemHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
