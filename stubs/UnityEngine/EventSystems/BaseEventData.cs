// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the data of an event sent through an event system.
namespace UnityEngine.EventSystems
{
	/// <summary>The data of an event.</summary>
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}
}
