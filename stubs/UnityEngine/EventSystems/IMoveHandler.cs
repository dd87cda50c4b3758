// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the handler of a navigation move.
namespace UnityEngine.EventSystems
{
	/// <summary>Handles a navigation move.</summary>
	public interface IMoveHandler : IEventSystemHandler
	{
		void OnMove(AxisEventData eventData);
	}
}
