// PLACEHOLDER (owner: ui)
// Part of the engine stand-in (UnityEngine.EventSystems): sends an event to the handlers on an object.
namespace UnityEngine.EventSystems
{
	/// <summary>Sends events to the handlers on an object.</summary>
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<ISubmitHandler> submitHandler
		{
			get { return (h, d) => h.OnSubmit(d); }
		}

		public static EventFunction<ICancelHandler> cancelHandler
		{
			get { return (h, d) => h.OnCancel(d); }
		}

		public static EventFunction<IMoveHandler> moveHandler
		{
			get { return (h, d) => h.OnMove((AxisEventData)d); }
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			return false;
		}
	}
}
