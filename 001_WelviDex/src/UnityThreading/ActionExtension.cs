using System;

namespace UnityThreading
{
	/// <summary>
	/// Extensions ofr all Action`s and Func`1`s.
	/// </summary>
	public static class ActionExtension
	{
		/// <summary>
		/// Runs this Action on the default TaskDistributor.
		/// </summary>
		/// <param name="that">The Action that should run.</param>
		public static Task RunAsync(this Action that)
		{
			// Uses the shared distributor from UnityThreadHelper. Call the overload that takes a
			// distributor to choose another.
			return that.RunAsync(UnityThreadHelper.TaskDistributor);
		}

		/// <summary>
		/// Runs this Action on the specified TaskDistributor.
		/// </summary>
		/// <param name="that">The Action that should run.</param>
		/// <param name="target">The TaskDistributor that will be used to execute the Action.</param>
		public static Task RunAsync(this Action that, TaskDistributor target)
		{
			// The task comes from target's Dispatch. Because Dispatch is called on target, a null
			// target throws NullReferenceException.
			return target.Dispatch(that);
		}

		/// <summary>
		/// Converts an Action to an Task.
		/// </summary>
		/// <param name="that">The Action that should be converted to an Task.</param>
		/// <returns>The created Task that represents the Action.</returns>
		public static Task AsTask(this Action that)
		{
			// No distributor is involved, so the returned task is only created here and is not
			// dispatched.
			return Task.Create(that);
		}

		/// <summary>
		/// Runs this Func`1 on the default TaskDistributor.
		/// </summary>
		/// <param name="that">The Func`1 that should run.</param>
		public static Task<T> RunAsync<T>(this Func<T> that)
		{
			// Same default distributor as the Action overload, returning a task typed by the
			// function's result.
			return that.RunAsync(UnityThreadHelper.TaskDistributor);
		}

		/// <summary>
		/// Runs this Func`1 on the specified TaskDistributor.
		/// </summary>
		/// <param name="that">The Func`1 that should run.</param>
		/// <param name="target">The TaskDistributor that will be used to execute the Func`1.</param>
		public static Task<T> RunAsync<T>(this Func<T> that, TaskDistributor target)
		{
			return target.Dispatch<T>(that);
		}

		/// <summary>
		/// Converts an Func`1 to an Task.
		/// </summary>
		/// <param name="that">The Func`1 that should be converted to an Task.</param>
		/// <returns>The created Task that represents the Func`1.</returns>
		public static Task<T> AsTask<T>(this Func<T> that)
		{
			// Built with the constructor rather than Task.Create, and likewise not dispatched.
			return new Task<T>(that);
		}
	}
}
