/*
 * Runs a caller-supplied coroutine-style function on a ThreadBase worker bound to
 * Dispatcher.Current, starting it at construction unless autoStartThread is false.
 */
namespace UnityThreading
{
	public sealed class EnumeratableActionThread : ThreadBase
	{
		public EnumeratableActionThread(System.Func<ThreadBase, System.Collections.IEnumerator> enumeratableAction)
			: this(enumeratableAction, true)
		{

		}

		public EnumeratableActionThread(System.Func<ThreadBase, System.Collections.IEnumerator> enumeratableAction, bool autoStartThread)
			: base("EnumeratableActionThread", Dispatcher.Current, false)
		{
			this.enumeratableAction = enumeratableAction;

			if (autoStartThread)
				this.Start();
		}

		private System.Func<ThreadBase, System.Collections.IEnumerator> enumeratableAction;

		protected override System.Collections.IEnumerator Do()
		{
			// The function receives this thread, and its enumerator is handed back to ThreadBase
			// unchanged.
			return this.enumeratableAction(this);
		}
	}
}
