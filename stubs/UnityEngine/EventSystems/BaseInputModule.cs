// Part of the engine stand-in (UnityEngine.EventSystems): the base of input modules. A module sits
// on the event system's object; the event system activates it and calls Process each frame.
using System;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of the input modules, which turn input into UI events.
	/// </summary>
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		[NonSerialized] private EventSystem m_EventSystem;
		[NonSerialized] private BaseEventData m_BaseEventData;

		protected BaseInputModule()
		{
		}

		protected EventSystem eventSystem
		{
			get { return m_EventSystem; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			m_EventSystem = GetComponent<EventSystem>();
			if (m_EventSystem != null)
			{
				m_EventSystem.UpdateModules();
			}
		}

		protected override void OnDisable()
		{
			if (m_EventSystem != null)
			{
				m_EventSystem.UpdateModules();
			}

			base.OnDisable();
		}

		/// <summary>Turns this frame's input into events; called each frame while the module is current.</summary>
		public abstract void Process();

		/// <summary>Reused plain event data.</summary>
		protected virtual BaseEventData GetBaseEventData()
		{
			if (m_BaseEventData == null)
			{
				m_BaseEventData = new BaseEventData(eventSystem);
			}

			m_BaseEventData.Reset();
			return m_BaseEventData;
		}

		/// <summary>Whether the module wants to become the current one this frame.</summary>
		public virtual bool ShouldActivateModule()
		{
			return enabled && gameObject.activeInHierarchy;
		}

		public virtual void DeactivateModule()
		{
		}

		public virtual void ActivateModule()
		{
		}

		/// <summary>Called each frame for every module of the current event system.</summary>
		public virtual void UpdateModule()
		{
		}

		public virtual bool IsModuleSupported()
		{
			return true;
		}
	}
}
