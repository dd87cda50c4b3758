// Stand-in for UnityThreading: the base of a worker thread. It is a real thread, stopped
// cooperatively: stopping sets the exit event that the thread's work checks (ShouldStop) and joins
// it with a timeout. .NET has no Thread.Abort: a thread that does not stop in time is left running
// in the background, never aborted.
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
	/// <summary>
	/// A worker thread that runs <see cref="Do"/> (and, if it returns a routine, steps through it until
	/// it ends or the thread is asked to stop; a yielded Task is run by the target dispatcher and
	/// waited for).
	/// </summary>
	public abstract class ThreadBase : IDisposable
	{
		private readonly string name;
		private readonly Dispatcher targetDispatcher;
		private Thread thread;

		/// <summary>Set when the thread is asked to stop.</summary>
		protected ManualResetEvent exitEvent = new ManualResetEvent(false);

		public ThreadBase(string name, Dispatcher targetDispatcher, bool autoStartThread)
		{
			this.name = name;
			this.targetDispatcher = targetDispatcher;
			if (autoStartThread)
			{
				Start();
			}
		}

		/// <summary>Whether the thread is running.</summary>
		public bool IsAlive
		{
			get
			{
				Thread t = thread;
				return t != null && t.IsAlive;
			}
		}

		/// <summary>Whether the thread has been asked to stop; its work should check this and return.</summary>
		public bool ShouldStop
		{
			get { return exitEvent.WaitOne(0, false); }
		}

		/// <summary>Starts the thread (after stopping a running one).</summary>
		public void Start()
		{
			if (IsAlive)
			{
				AbortWaitForSeconds(1f);
			}

			exitEvent.Reset();
			thread = new Thread(DoInternal);
			thread.Name = name;
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>Asks the thread to stop, without waiting.</summary>
		public void Exit()
		{
			exitEvent.Set();
		}

		/// <summary>Asks the thread to stop and waits up to <paramref name="seconds"/> for it to end.</summary>
		public void AbortWaitForSeconds(float seconds)
		{
			Exit();
			Thread t = thread;
			if (t == null || t == Thread.CurrentThread)
			{
				return;
			}

			if (!t.Join(TimeSpan.FromSeconds(Math.Max(0f, seconds))))
			{
				Debug.LogWarning("Thread '" + name + "' did not stop within " + seconds + " s; it is left running in the background.");
			}
		}

		/// <summary>Stops the thread, waiting up to a second.</summary>
		public void Dispose()
		{
			AbortWaitForSeconds(1f);
		}

		/// <summary>The thread's work; a routine it returns is stepped through on the thread.</summary>
		protected abstract IEnumerator Do();

		private void DoInternal()
		{
			try
			{
				IEnumerator routine = Do();
				if (routine != null)
				{
					Run(routine);
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		private void Run(IEnumerator routine)
		{
			while (!ShouldStop && routine.MoveNext())
			{
				IEnumerator nested = routine.Current as IEnumerator;
				if (nested != null)
				{
					Run(nested);
					continue;
				}

				Task task = routine.Current as Task;
				if (task == null)
				{
					continue;
				}

				if (targetDispatcher != null)
				{
					targetDispatcher.Dispatch(task);
					WaitHandle.WaitAny(new WaitHandle[] { exitEvent, task.EndedHandle });
				}
				else
				{
					task.Run();
				}
			}
		}
	}
}
