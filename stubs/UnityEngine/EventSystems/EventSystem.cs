// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the event system: the selection and the input module.
namespace UnityEngine.EventSystems
{
	/// <summary>The event system.</summary>
	public class EventSystem : MonoBehaviour
	{
		public GameObject currentSelectedGameObject { get; private set; }

		public bool sendNavigationEvents { get; set; } = true;
	}
}
