// Part of the engine stand-in (UnityEngine.EventSystems): sends an event to the components of an
// object (or of the first object up its parents) that implement the event's handler interface.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Dispatches events to the handler interfaces of components.
	/// </summary>
	public static class ExecuteEvents
	{
		/// <summary>Calls one handler with the event's data.</summary>
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		private static readonly EventFunction<IUpdateSelectedHandler> s_UpdateSelectedHandler = (h, d) => h.OnUpdateSelected(d);
		private static readonly EventFunction<ISelectHandler> s_SelectHandler = (h, d) => h.OnSelect(d);
		private static readonly EventFunction<IDeselectHandler> s_DeselectHandler = (h, d) => h.OnDeselect(d);
		private static readonly EventFunction<IMoveHandler> s_MoveHandler = (h, d) => h.OnMove(ValidateEventData<AxisEventData>(d));
		private static readonly EventFunction<ISubmitHandler> s_SubmitHandler = (h, d) => h.OnSubmit(d);
		private static readonly EventFunction<ICancelHandler> s_CancelHandler = (h, d) => h.OnCancel(d);

		public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler
		{
			get { return s_UpdateSelectedHandler; }
		}

		public static EventFunction<ISelectHandler> selectHandler
		{
			get { return s_SelectHandler; }
		}

		public static EventFunction<IDeselectHandler> deselectHandler
		{
			get { return s_DeselectHandler; }
		}

		public static EventFunction<IMoveHandler> moveHandler
		{
			get { return s_MoveHandler; }
		}

		public static EventFunction<ISubmitHandler> submitHandler
		{
			get { return s_SubmitHandler; }
		}

		public static EventFunction<ICancelHandler> cancelHandler
		{
			get { return s_CancelHandler; }
		}

		/// <summary>The event data as the kind a handler expects; an error if it is another kind.</summary>
		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			T typed = data as T;
			if (typed == null && data != null)
			{
				throw new ArgumentException("Invalid type: " + data.GetType() + " passed to event expecting " + typeof(T));
			}

			return typed;
		}

		/// <summary>
		/// Sends the event to every live component of <paramref name="target"/> implementing
		/// <typeparamref name="T"/>; answers whether there was one.
		/// </summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(target);
			foreach (T handler in handlers)
			{
				try
				{
					functor(handler, eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}

			return handlers.Count > 0;
		}

		/// <summary>
		/// Sends the event to the first object from <paramref name="root"/> up its parents that handles
		/// it; answers that object, or null.
		/// </summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			if (root == null)
			{
				return null;
			}

			for (Transform t = root.transform; t != null; t = t.parent)
			{
				if (Execute(t.gameObject, eventData, callbackFunction))
				{
					return t.gameObject;
				}
			}

			return null;
		}

		private static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
		{
			List<T> found = new List<T>();
			if (go == null || !go.activeInHierarchy)
			{
				return found;
			}

			foreach (Component c in go.GetComponents<Component>())
			{
				if (!(c is T))
				{
					continue;
				}

				Behaviour behaviour = c as Behaviour;
				if (behaviour != null && !behaviour.isActiveAndEnabled)
				{
					continue;
				}

				found.Add((T)(object)c);
			}

			return found;
		}
	}
}
