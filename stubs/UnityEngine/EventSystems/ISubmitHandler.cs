// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the handler of a submit.
namespace UnityEngine.EventSystems
{
	/// <summary>Handles a submit (the selected object is pressed).</summary>
	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}
}
