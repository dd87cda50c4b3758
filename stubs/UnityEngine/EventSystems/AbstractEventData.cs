// Part of the engine stand-in (UnityEngine.EventSystems): the base of event data, with its used flag.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of the data that goes with an event: whether a handler has used it.
	/// </summary>
	public abstract class AbstractEventData
	{
		protected bool m_Used;

		public virtual bool used
		{
			get { return m_Used; }
		}

		public virtual void Reset()
		{
			m_Used = false;
		}

		public virtual void Use()
		{
			m_Used = true;
		}
	}
}
