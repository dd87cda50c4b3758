// Stand-in for UnityThreading: a task that computes a result.
using System;

namespace UnityThreading
{
	/// <summary>
	/// A task that runs a function.
	/// </summary>
	public class Task<T> : Task
	{
		private readonly Func<T> function;

		public Task(Func<T> function)
		{
			this.function = function;
		}

		protected override void Do()
		{
			function();
		}
	}
}
