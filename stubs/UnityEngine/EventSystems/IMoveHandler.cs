// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when a navigation move arrives while the object is selected.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when a navigation move arrives while the object is selected.
	/// </summary>
	public interface IMoveHandler : IEventSystemHandler
	{
		void OnMove(AxisEventData eventData);
	}
}
