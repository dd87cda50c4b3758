// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the base of the event handler interfaces.
namespace UnityEngine.EventSystems
{
	/// <summary>Base of the interfaces of event handlers.</summary>
	public interface IEventSystemHandler
	{
	}
}
