// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when the object stops being the selected one.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when the object stops being the selected one.
	/// </summary>
	public interface IDeselectHandler : IEventSystemHandler
	{
		void OnDeselect(BaseEventData eventData);
	}
}
