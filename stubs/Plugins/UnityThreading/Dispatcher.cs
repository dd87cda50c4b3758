// Stand-in for UnityThreading: the dispatcher of one thread (the main thread's runs the tasks queued
// for the engine's thread, pumped each frame).
using System;

namespace UnityThreading
{
	/// <summary>
	/// Runs queued tasks on the thread that calls <see cref="ProcessTasks"/>. Making one makes it the
	/// calling thread's current dispatcher; the first one made is the main dispatcher.
	/// </summary>
	public class Dispatcher : DispatcherBase
	{
		[ThreadStatic]
		private static Dispatcher currentDispatcher;

		private static Dispatcher mainDispatcher;

		public Dispatcher()
		{
			currentDispatcher = this;
			if (mainDispatcher == null)
			{
				mainDispatcher = this;
			}
		}

		/// <summary>The calling thread's dispatcher; throws if it has none.</summary>
		public static Dispatcher Current
		{
			get
			{
				if (currentDispatcher == null)
				{
					throw new InvalidOperationException("No Dispatcher found for the current thread, please create a new Dispatcher instance before calling this property.");
				}

				return currentDispatcher;
			}
		}

		/// <summary>The calling thread's dispatcher, or null.</summary>
		public static Dispatcher CurrentNoThrow
		{
			get { return currentDispatcher; }
		}

		/// <summary>The main thread's dispatcher; throws if there is none.</summary>
		public static Dispatcher Main
		{
			get
			{
				Dispatcher main = mainDispatcher;
				if (main == null)
				{
					throw new InvalidOperationException("No main Dispatcher found, please create a new Dispatcher instance on the main thread.");
				}

				return main;
			}
		}

		/// <summary>The main thread's dispatcher, or null.</summary>
		public static Dispatcher MainNoThrow
		{
			get { return mainDispatcher; }
		}

		/// <summary>Runs, on the calling thread, the tasks queued before the call.</summary>
		public void ProcessTasks()
		{
			int count = TaskCount;
			for (int i = 0; i < count; i++)
			{
				Task task = TakeTask();
				if (task == null)
				{
					return;
				}

				task.Run();
			}
		}

		/// <summary>Forgets the waiting tasks; it is no longer a current or main dispatcher.</summary>
		public override void Dispose()
		{
			base.Dispose();
			if (currentDispatcher == this)
			{
				currentDispatcher = null;
			}

			if (mainDispatcher == this)
			{
				mainDispatcher = null;
			}
		}
	}
}
