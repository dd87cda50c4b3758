// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): the base of the input modules an event system runs.
namespace UnityEngine.EventSystems
{
	/// <summary>The base of input modules.</summary>
	public abstract class BaseInputModule : MonoBehaviour
	{
		protected EventSystem eventSystem
		{
			get { return GetComponent<EventSystem>(); }
		}

		public abstract void Process();

		public virtual void UpdateModule()
		{
		}
	}
}
