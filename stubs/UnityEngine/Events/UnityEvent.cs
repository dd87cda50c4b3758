// Part of the engine stand-in (UnityEngine.Events): serializable events with listeners. The
// listeners the host wires in a scene are added with AddListener.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>Base of the events: a list of listeners called in order.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] private List<Delegate> listeners;

		private List<Delegate> Listeners
		{
			get { return listeners ?? (listeners = new List<Delegate>()); }
		}

		internal void Add(Delegate listener)
		{
			Listeners.Add(listener);
		}

		internal void Remove(Delegate listener)
		{
			int index = Listeners.IndexOf(listener);
			if (index >= 0)
			{
				listeners.RemoveAt(index);
			}
		}

		public void RemoveAllListeners()
		{
			Listeners.Clear();
		}

		internal void Call(params object[] args)
		{
			foreach (Delegate listener in Listeners.ToArray())
			{
				try
				{
					listener.DynamicInvoke(args);
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}

	/// <summary>An event with no argument.</summary>
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			Add(call);
		}

		public void Invoke()
		{
			Call();
		}
	}

	/// <summary>An event with one argument.</summary>
	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			Remove(call);
		}

		public void Invoke(T0 arg0)
		{
			Call(arg0);
		}
	}
}
