// Part of the engine stand-in (UnityEngine.EventSystems): the handler interface called when the object becomes the selected one.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Implemented by a component that wants to know when the object becomes the selected one.
	/// </summary>
	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}
}
