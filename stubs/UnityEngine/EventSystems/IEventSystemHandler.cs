// Part of the engine stand-in (UnityEngine.EventSystems): the base of the event handler interfaces.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of every interface through which the event system sends events to components.
	/// </summary>
	public interface IEventSystemHandler
	{
	}
}
