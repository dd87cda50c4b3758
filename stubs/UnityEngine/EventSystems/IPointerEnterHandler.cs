// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when the pointer enters the object.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when the pointer enters the object.
	/// </summary>
	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}
}
