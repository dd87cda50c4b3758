/*
 * Wraps ManualResetEvent.WaitOne with exitContext false, returning true if the event is signaled
 * within the given milliseconds or TimeSpan.
 */
using System;
using System.Threading;

namespace UnityThreading
{
	public static class WaitOneExtension
	{
		public static bool InterWaitOne(this ManualResetEvent that, int ms)
		{
			return that.WaitOne(ms, false);
		}

		public static bool InterWaitOne(this ManualResetEvent that, TimeSpan duration)
		{
			return that.WaitOne(duration, false);
		}
	}
}
