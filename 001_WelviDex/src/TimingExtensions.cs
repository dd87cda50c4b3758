/*
 * Starts a coroutine on the given Timing instance and returns a value that makes the caller yield
 * until that coroutine ends.
 */
using System.Collections.Generic;
using MovementEffects;

public static class TimingExtensions
{
	public static float RunAndWaitUntilDone(this Timing instance, IEnumerator<float> otherCoroutine, bool warnOnIssue = true)
	{
		var wrapper = instance.RunCoroutineOnInstance(otherCoroutine);
		return Timing.WaitUntilDone(wrapper, warnOnIssue, instance);
	}
}
