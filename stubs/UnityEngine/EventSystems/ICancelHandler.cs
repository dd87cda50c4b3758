// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the handler of a cancel.
namespace UnityEngine.EventSystems
{
	/// <summary>Handles a cancel.</summary>
	public interface ICancelHandler : IEventSystemHandler
	{
		void OnCancel(BaseEventData eventData);
	}
}
