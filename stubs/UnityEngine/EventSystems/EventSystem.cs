// Part of the engine stand-in (UnityEngine.EventSystems): the event system. Each frame its Update
// picks the input module that should run and lets it process input; it keeps the selected object
// and sends deselect and select when the selection changes.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Keeps the UI's selection and runs the input module that sends events to it.
	/// </summary>
	public class EventSystem : UIBehaviour
	{
		[NonSerialized] private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		[NonSerialized] private List<BaseInputModule> m_SystemInputModules = new List<BaseInputModule>();
		[NonSerialized] private BaseInputModule m_CurrentInputModule;
		[NonSerialized] private GameObject m_CurrentSelected;
		[NonSerialized] private bool m_SelectionGuard;
		[NonSerialized] private BaseEventData m_DummyData;

		[SerializeField] private GameObject m_FirstSelected;
		[SerializeField] private bool m_sendNavigationEvents = true;

		protected EventSystem()
		{
		}

		/// <summary>The enabled event system that runs (the first one enabled, unless set).</summary>
		public static EventSystem current
		{
			get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
			set
			{
				int index = s_EventSystems.IndexOf(value);
				if (index >= 0)
				{
					s_EventSystems.RemoveAt(index);
					s_EventSystems.Insert(0, value);
				}
			}
		}

		public bool sendNavigationEvents
		{
			get { return m_sendNavigationEvents; }
			set { m_sendNavigationEvents = value; }
		}

		public BaseInputModule currentInputModule
		{
			get { return m_CurrentInputModule; }
		}

		public GameObject firstSelectedGameObject
		{
			get { return m_FirstSelected; }
			set { m_FirstSelected = value; }
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		/// <summary>Whether a selection change is under way (deselect and select being sent).</summary>
		public bool alreadySelecting
		{
			get { return m_SelectionGuard; }
		}

		private BaseEventData baseEventDataCache
		{
			get
			{
				if (m_DummyData == null)
				{
					m_DummyData = new BaseEventData(this);
				}

				return m_DummyData;
			}
		}

		/// <summary>Collects the input modules on this object that are live.</summary>
		public void UpdateModules()
		{
			GetComponents(m_SystemInputModules);
			for (int i = m_SystemInputModules.Count - 1; i >= 0; i--)
			{
				if (m_SystemInputModules[i] == null || !m_SystemInputModules[i].IsActive())
				{
					m_SystemInputModules.RemoveAt(i);
				}
			}
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
				return;
			}

			m_SelectionGuard = true;
			try
			{
				if (selected == m_CurrentSelected)
				{
					return;
				}

				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			finally
			{
				m_SelectionGuard = false;
			}
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, baseEventDataCache);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			s_EventSystems.Add(this);
			UpdateModules();
		}

		protected override void OnDisable()
		{
			if (m_CurrentInputModule != null)
			{
				m_CurrentInputModule.DeactivateModule();
				m_CurrentInputModule = null;
			}

			s_EventSystems.Remove(this);
			base.OnDisable();
		}

		private void TickModules()
		{
			foreach (BaseInputModule module in m_SystemInputModules.ToArray())
			{
				if (module != null)
				{
					module.UpdateModule();
				}
			}
		}

		/// <summary>
		/// Each frame: the current event system updates its modules, switches to the first one that
		/// wants to run, and lets the current one process input.
		/// </summary>
		protected virtual void Update()
		{
			if (current != this)
			{
				return;
			}

			TickModules();

			bool changedModule = false;
			foreach (BaseInputModule module in m_SystemInputModules.ToArray())
			{
				if (module != null && module.IsModuleSupported() && module.ShouldActivateModule())
				{
					if (m_CurrentInputModule != module)
					{
						ChangeEventModule(module);
						changedModule = true;
					}

					break;
				}
			}

			if (m_CurrentInputModule == null)
			{
				foreach (BaseInputModule module in m_SystemInputModules.ToArray())
				{
					if (module != null && module.IsModuleSupported())
					{
						ChangeEventModule(module);
						changedModule = true;
						break;
					}
				}
			}

			if (!changedModule && m_CurrentInputModule != null)
			{
				m_CurrentInputModule.Process();
			}
		}

		private void ChangeEventModule(BaseInputModule module)
		{
			if (m_CurrentInputModule == module)
			{
				return;
			}

			if (m_CurrentInputModule != null)
			{
				m_CurrentInputModule.DeactivateModule();
			}

			if (module != null)
			{
				module.ActivateModule();
			}

			m_CurrentInputModule = module;
		}

		public override string ToString()
		{
			return "<b>Selected:</b>" + currentSelectedGameObject;
		}

		/// <summary>Forgets every event system (a fresh engine).</summary>
		internal static void ForgetAll()
		{
			s_EventSystems.Clear();
		}
	}
}
