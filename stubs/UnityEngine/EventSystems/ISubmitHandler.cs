// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when submit is pressed while the object is selected.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when submit is pressed while the object is selected.
	/// </summary>
	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}
}
