// Part of the engine stand-in (UnityEngine.EventSystems): the base of input modules. A module sits
// on the event system's object; the event system activates it and calls Process each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of the input modules, which turn input into UI events.
	/// </summary>
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		[NonSerialized] protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();
		[NonSerialized] protected BaseInput m_InputOverride;
		[NonSerialized] private AxisEventData m_AxisEventData;
		[NonSerialized] private EventSystem m_EventSystem;
		[NonSerialized] private BaseEventData m_BaseEventData;
		[NonSerialized] private BaseInput m_DefaultInput;

		protected BaseInputModule()
		{
		}

		/// <summary>The input this module reads: the override if one is set, else one on this object.</summary>
		public BaseInput input
		{
			get
			{
				if (m_InputOverride != null)
				{
					return m_InputOverride;
				}

				if (m_DefaultInput == null)
				{
					m_DefaultInput = GetComponent<BaseInput>();
					if (m_DefaultInput == null)
					{
						m_DefaultInput = gameObject.AddComponent<BaseInput>();
					}
				}

				return m_DefaultInput;
			}
		}

		public BaseInput inputOverride
		{
			get { return m_InputOverride; }
			set { m_InputOverride = value; }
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

		protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
		{
			foreach (RaycastResult candidate in candidates)
			{
				if (candidate.gameObject != null)
				{
					return candidate;
				}
			}

			return new RaycastResult();
		}

		protected static MoveDirection DetermineMoveDirection(float x, float y)
		{
			return DetermineMoveDirection(x, y, 0.6f);
		}

		/// <summary>The direction of the larger of the two axes, or none inside the dead zone.</summary>
		protected static MoveDirection DetermineMoveDirection(float x, float y, float deadZone)
		{
			if (new Vector2(x, y).sqrMagnitude < deadZone * deadZone)
			{
				return MoveDirection.None;
			}

			if (Mathf.Abs(x) > Mathf.Abs(y))
			{
				return x > 0f ? MoveDirection.Right : MoveDirection.Left;
			}

			return y > 0f ? MoveDirection.Up : MoveDirection.Down;
		}

		/// <summary>The nearest object that both objects are under (or are), or null.</summary>
		protected static GameObject FindCommonRoot(GameObject g1, GameObject g2)
		{
			if (g1 == null || g2 == null)
			{
				return null;
			}

			for (Transform t1 = g1.transform; t1 != null; t1 = t1.parent)
			{
				for (Transform t2 = g2.transform; t2 != null; t2 = t2.parent)
				{
					if (t1 == t2)
					{
						return t1.gameObject;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Sends exit to what the pointer leaves and enter to what it now is over, up to the object
		/// both are under.
		/// </summary>
		protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
		{
			if (newEnterTarget == null || currentPointerData.pointerEnter == null)
			{
				foreach (GameObject hovered in currentPointerData.hovered.ToArray())
				{
					ExecuteEvents.Execute(hovered, currentPointerData, ExecuteEvents.pointerExitHandler);
				}

				currentPointerData.hovered.Clear();
				if (newEnterTarget == null)
				{
					currentPointerData.pointerEnter = null;
					return;
				}
			}

			if (currentPointerData.pointerEnter == newEnterTarget && newEnterTarget)
			{
				return;
			}

			GameObject commonRoot = FindCommonRoot(currentPointerData.pointerEnter, newEnterTarget);
			if (currentPointerData.pointerEnter != null)
			{
				for (Transform t = currentPointerData.pointerEnter.transform; t != null; t = t.parent)
				{
					if (commonRoot != null && commonRoot.transform == t)
					{
						break;
					}

					ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerExitHandler);
					currentPointerData.hovered.Remove(t.gameObject);
				}
			}

			currentPointerData.pointerEnter = newEnterTarget;
			for (Transform t = newEnterTarget.transform; t != null && t.gameObject != commonRoot; t = t.parent)
			{
				ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerEnterHandler);
				currentPointerData.hovered.Add(t.gameObject);
			}
		}

		/// <summary>Reused move data for this frame's axis values.</summary>
		protected virtual AxisEventData GetAxisEventData(float x, float y, float moveDeadZone)
		{
			if (m_AxisEventData == null)
			{
				m_AxisEventData = new AxisEventData(eventSystem);
			}

			m_AxisEventData.Reset();
			m_AxisEventData.moveVector = new Vector2(x, y);
			m_AxisEventData.moveDir = DetermineMoveDirection(x, y, moveDeadZone);
			return m_AxisEventData;
		}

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

		public virtual bool IsPointerOverGameObject(int pointerId)
		{
			return false;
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
