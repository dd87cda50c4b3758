// Stand-in for UnityThreading: runs dispatched tasks on its own worker threads.
using System;
using System.Threading;

namespace UnityThreading
{
	/// <summary>
	/// Runs queued tasks on a few background worker threads. The first one made is the main one.
	/// Disposing it lets the workers finish their current task and stop (they are never aborted).
	/// </summary>
	public class TaskDistributor : DispatcherBase
	{
		private static TaskDistributor mainTaskDistributor;

		private readonly Thread[] workers;
		private volatile bool stopping;

		/// <summary>A distributor with one worker per processor.</summary>
		public TaskDistributor() : this(Environment.ProcessorCount)
		{
		}

		public TaskDistributor(int workerThreadCount)
		{
			if (mainTaskDistributor == null)
			{
				mainTaskDistributor = this;
			}

			workers = new Thread[Math.Max(1, workerThreadCount)];
			for (int i = 0; i < workers.Length; i++)
			{
				workers[i] = new Thread(Work);
				workers[i].Name = "TaskDistributor worker " + i;
				workers[i].IsBackground = true;
				workers[i].Start();
			}
		}

		/// <summary>The main distributor, or null.</summary>
		public static TaskDistributor MainNoThrow
		{
			get { return mainTaskDistributor; }
		}

		/// <summary>Stops the workers (each ends after its current task) and forgets the waiting tasks.</summary>
		public override void Dispose()
		{
			lock (taskList)
			{
				stopping = true;
				taskList.Clear();
				Monitor.PulseAll(taskList);
			}

			foreach (Thread worker in workers)
			{
				if (worker != Thread.CurrentThread)
				{
					worker.Join(TimeSpan.FromSeconds(1));
				}
			}

			if (mainTaskDistributor == this)
			{
				mainTaskDistributor = null;
			}
		}

		private void Work()
		{
			while (true)
			{
				Task task;
				lock (taskList)
				{
					while (taskList.Count == 0 && !stopping)
					{
						Monitor.Wait(taskList);
					}

					if (stopping)
					{
						return;
					}

					task = taskList.Dequeue();
				}

				task.Run();
			}
		}
	}
}
