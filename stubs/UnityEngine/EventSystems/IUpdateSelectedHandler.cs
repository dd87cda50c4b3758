// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when each frame while the object is selected.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when each frame while the object is selected.
	/// </summary>
	public interface IUpdateSelectedHandler : IEventSystemHandler
	{
		void OnUpdateSelected(BaseEventData eventData);
	}
}
