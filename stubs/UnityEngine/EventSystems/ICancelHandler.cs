// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when cancel is pressed while the object is selected.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when cancel is pressed while the object is selected.
	/// </summary>
	public interface ICancelHandler : IEventSystemHandler
	{
		void OnCancel(BaseEventData eventData);
	}
}
