// Stand-in for UnityThreading: the queue of tasks that a dispatcher or a task distributor runs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityThreading
{
	/// <summary>
	/// A thread-safe queue of tasks to run; the kinds differ in which thread runs them.
	/// </summary>
	public abstract class DispatcherBase : IDisposable
	{
		/// <summary>The queued tasks; lock it to touch it.</summary>
		protected readonly Queue<Task> taskList = new Queue<Task>();

		/// <summary>The number of tasks waiting to run.</summary>
		public int TaskCount
		{
			get
			{
				lock (taskList)
				{
					return taskList.Count;
				}
			}
		}

		/// <summary>Queues <paramref name="action"/>; the returned task tells when it has run.</summary>
		public Task Dispatch(System.Action action)
		{
			Task task = Task.Create(action);
			AddTask(task);
			return task;
		}

		/// <summary>Queues <paramref name="function"/>; the returned task gives its result.</summary>
		public Task<T> Dispatch<T>(Func<T> function)
		{
			Task<T> task = new Task<T>(function);
			AddTask(task);
			return task;
		}

		/// <summary>Queues an existing task.</summary>
		public Task Dispatch(Task task)
		{
			AddTask(task);
			return task;
		}

		/// <summary>Forgets the tasks still waiting.</summary>
		public virtual void Dispose()
		{
			lock (taskList)
			{
				taskList.Clear();
			}
		}

		private void AddTask(Task task)
		{
			lock (taskList)
			{
				taskList.Enqueue(task);
				Monitor.PulseAll(taskList);
			}
		}

		/// <summary>The next queued task, or null if there is none.</summary>
		protected Task TakeTask()
		{
			lock (taskList)
			{
				return taskList.Count > 0 ? taskList.Dequeue() : null;
			}
		}
	}
}
