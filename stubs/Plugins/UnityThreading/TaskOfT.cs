// Stand-in for UnityThreading: a task that computes a result.
using System;

namespace UnityThreading
{
	/// <summary>
	/// A task that runs a function; <see cref="Result"/> waits for it and gives its value.
	/// </summary>
	public class Task<T> : Task
	{
		private readonly Func<T> function;
		private T result;

		public Task(Func<T> function)
		{
			this.function = function;
		}

		/// <summary>The function's value, once the task has run (waits for it).</summary>
		public T Result
		{
			get
			{
				Wait();
				return result;
			}
		}

		protected override void Do()
		{
			result = function();
		}
	}
}
