/*
 * Runs one delegate once on a ThreadBase worker, passing the thread itself; it is bound to
 * Dispatcher.Current and starts immediately unless told otherwise.
 */
namespace UnityThreading
{
	public sealed class ActionThread : ThreadBase
	{
		public ActionThread(System.Action<ActionThread> action)
			: this(action, true)
		{
		}

		public ActionThread(System.Action<ActionThread> action, bool autoStartThread)
			: base("ActionThread", Dispatcher.Current, false)
		{
			this.action = action;

			if (autoStartThread)
				this.Start();
		}

		private System.Action<ActionThread> action;

		protected override System.Collections.IEnumerator Do()
		{
			this.action(this);
			return null;
		}
	}
}
