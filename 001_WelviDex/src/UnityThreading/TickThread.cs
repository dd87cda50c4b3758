/*
 * Repeatedly calls an action on a worker thread, pausing up to the tick length between calls,
 * until the thread's exit event is signaled; it binds to Dispatcher.CurrentNoThrow.
 */
using System;
using System.Collections;
using System.Threading;

namespace UnityThreading
{
	public sealed class TickThread : ThreadBase
	{
		public TickThread(Action action, int tickLengthInMilliseconds)
			: this(action, tickLengthInMilliseconds, true)
		{
		}
		public TickThread(Action action, int tickLengthInMilliseconds, bool autoStartThread)
			: base("TickThread", Dispatcher.CurrentNoThrow, false)
		{
			this.tickLengthInMilliseconds = tickLengthInMilliseconds;
			this.action = action;

			if (autoStartThread)
				this.Start();
		}

		private Action action;
		private int tickLengthInMilliseconds;
		private ManualResetEvent tickEvent = new ManualResetEvent(false);

		protected override IEnumerator Do()
		{
			while (!this.exitEvent.InterWaitOne(0))
			{
				action();
				// WaitAny returns 0 when exitEvent is signaled, which ends the loop; a timeout or
				// a signaled tickEvent (index 1) lets the next tick run.
				if (WaitHandle.WaitAny(new WaitHandle[] { this.exitEvent, this.tickEvent }, this.tickLengthInMilliseconds) == 0)
					return null;
			}
			return null;
		}
	}
}
