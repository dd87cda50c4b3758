// Part of the engine stand-in (UnityEngine.EventSystems): the data of an event sent through an
// event system; setting its selected object selects through that event system.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The data of an event: the event system it belongs to, its input module and the selection.
	/// </summary>
	public class BaseEventData : AbstractEventData
	{
		private readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		public GameObject selectedObject
		{
			get { return m_EventSystem == null ? null : m_EventSystem.currentSelectedGameObject; }
			set
			{
				if (m_EventSystem != null)
				{
					m_EventSystem.SetSelectedGameObject(value, this);
				}
			}
		}
	}
}
