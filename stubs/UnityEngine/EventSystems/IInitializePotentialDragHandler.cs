// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a drag may start.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a drag may start.
	/// </summary>
	public interface IInitializePotentialDragHandler : IEventSystemHandler
	{
		void OnInitializePotentialDrag(PointerEventData eventData);
	}
}
