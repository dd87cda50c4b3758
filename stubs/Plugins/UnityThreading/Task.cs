// Stand-in for UnityThreading: a unit of work that a dispatcher or a task distributor runs once.
using System;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
	/// <summary>
	/// Work to run once, on whichever thread its dispatcher runs it; others can wait for its end.
	/// </summary>
	public class Task
	{
		private readonly System.Action action;
		private readonly ManualResetEvent endedEvent = new ManualResetEvent(false);
		private int started;

		/// <summary>A task whose work is its <see cref="Do"/>.</summary>
		protected Task()
		{
		}

		private Task(System.Action action)
		{
			this.action = action;
		}

		/// <summary>A task that runs <paramref name="action"/> (not yet dispatched).</summary>
		public static Task Create(System.Action action)
		{
			return new Task(action);
		}

		internal WaitHandle EndedHandle
		{
			get { return endedEvent; }
		}

		/// <summary>The task's work.</summary>
		protected virtual void Do()
		{
			if (action != null)
			{
				action();
			}
		}

		/// <summary>Runs the task on the calling thread, once; an exception is logged.</summary>
		internal void Run()
		{
			if (Interlocked.Exchange(ref started, 1) != 0)
			{
				return;
			}

			try
			{
				Do();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				endedEvent.Set();
			}
		}
	}
}
