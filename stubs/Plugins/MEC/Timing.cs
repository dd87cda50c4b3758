// Stand-in for More Effective Coroutines (MEC, the old free version, namespace MovementEffects): the Timing component that runs IEnumerator<float> routines each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
	/// <summary>
	/// Runs <c>IEnumerator&lt;float&gt;</c> routines in its own Update, once a frame each. A yielded
	/// number is the local time (scaled game time) at which the routine goes on: a value that is not
	/// in the future means the next frame. <see cref="float.NaN"/>, as <see cref="WaitUntilDone(IEnumerator{float})"/>
	/// returns it, holds the routine until the awaited routine has ended. The handle of a routine is
	/// the routine itself.
	/// </summary>
	public class Timing : MonoBehaviour
	{
		private static Timing instance;

		// The routine a WaitUntilDone call during the current step asked to wait for, and where it runs.
		private static IEnumerator<float> pendingHandle;
		private static Timing pendingInstance;

		[NonSerialized] private readonly List<Routine> routines = new List<Routine>();
		[NonSerialized] private bool updating;

		/// <summary>
		/// The instance the static members use: a hidden "Movement Effects" object, made on first
		/// use and kept across scene loads.
		/// </summary>
		public static Timing Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject home = GameObject.Find("Movement Effects");
					if (home == null)
					{
						home = new GameObject("Movement Effects");
						home.hideFlags = HideFlags.HideAndDontSave;
						DontDestroyOnLoad(home);
					}

					Timing found = home.GetComponent<Timing>();
					instance = found != null ? found : home.AddComponent<Timing>();
				}

				return instance;
			}
		}

		/// <summary>The local time the waits of this instance are measured in.</summary>
		private static float LocalTime
		{
			get { return Time.time; }
		}

		private void OnDestroy()
		{
			routines.Clear();
			if (instance == this)
			{
				instance = null;
			}
		}

		private void Update()
		{
			int frame = Time.frameCount;
			updating = true;
			try
			{
				// Routines started during this pass are appended and stepped in it too.
				for (int i = 0; i < routines.Count; i++)
				{
					Routine routine = routines[i];
					if (routine.done || routine.lastFrame == frame || !IsReady(routine))
					{
						continue;
					}

					Step(routine);
				}
			}
			finally
			{
				updating = false;
				routines.RemoveAll(r => r.done);
			}
		}

		// ----- Running and killing -----

		/// <summary>Runs the routine on <see cref="Instance"/>; the handle returned is the routine.</summary>
		public static IEnumerator<float> RunCoroutine(IEnumerator<float> coroutine)
		{
			return Instance.RunCoroutineOnInstance(coroutine);
		}

		/// <summary>
		/// Runs the routine on this instance. Its first step runs at once, unless this instance is
		/// in its own update, where the step comes later in the same pass.
		/// </summary>
		public IEnumerator<float> RunCoroutineOnInstance(IEnumerator<float> coroutine)
		{
			if (coroutine == null)
			{
				return null;
			}

			Routine routine = new Routine(coroutine);
			routines.Add(routine);
			if (!updating)
			{
				Step(routine);
				if (routine.done)
				{
					routines.Remove(routine);
				}
			}

			return coroutine;
		}

		/// <summary>Stops the routine on <see cref="Instance"/>.</summary>
		public static void KillCoroutines(IEnumerator<float> coroutine)
		{
			if (instance != null)
			{
				instance.KillCoroutinesOnInstance(coroutine);
			}
		}

		/// <summary>Stops the routine on this instance; routines waiting for it go on.</summary>
		public void KillCoroutinesOnInstance(IEnumerator<float> coroutine)
		{
			if (coroutine == null)
			{
				return;
			}

			foreach (Routine routine in routines)
			{
				if (routine.enumerator == coroutine)
				{
					routine.done = true;
				}
			}

			if (!updating)
			{
				routines.RemoveAll(r => r.done);
			}
		}

		// ----- Waits -----

		/// <summary>Yield the result to wait <paramref name="waitTime"/> seconds: the time to go on at.</summary>
		public static float WaitForSeconds(float waitTime)
		{
			return Instance.WaitForSecondsOnInstance(waitTime);
		}

		/// <summary>Yield the result to wait <paramref name="waitTime"/> seconds of this instance's time.</summary>
		public float WaitForSecondsOnInstance(float waitTime)
		{
			if (float.IsNaN(waitTime))
			{
				waitTime = 0f;
			}

			return LocalTime + waitTime;
		}

		/// <summary>Yield the result to hold the routine until <paramref name="otherCoroutine"/> (run on <see cref="Instance"/>) ends.</summary>
		public static float WaitUntilDone(IEnumerator<float> otherCoroutine, bool warnOnIssue = true)
		{
			return WaitUntilDone(otherCoroutine, warnOnIssue, Instance);
		}

		/// <summary>
		/// Yield the result to hold the routine until <paramref name="otherCoroutine"/>, run on
		/// <paramref name="instance"/>, ends. When that routine is not running there, the result
		/// means the next frame (with a warning if <paramref name="warnOnIssue"/>).
		/// </summary>
		public static float WaitUntilDone(IEnumerator<float> otherCoroutine, bool warnOnIssue, Timing instance)
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			if (otherCoroutine != null && instance.IsRunning(otherCoroutine))
			{
				pendingHandle = otherCoroutine;
				pendingInstance = instance;
				return float.NaN;
			}

			if (warnOnIssue)
			{
				Debug.LogWarning("WaitUntilDone cannot hold: the routine passed in is not running on that Timing instance.\n" + otherCoroutine);
			}

			return 0f;
		}

		// ----- Inside -----

		private bool IsRunning(IEnumerator<float> coroutine)
		{
			if (this == null)
			{
				return false;
			}

			foreach (Routine routine in routines)
			{
				if (!routine.done && routine.enumerator == coroutine)
				{
					return true;
				}
			}

			return false;
		}

		private static bool IsReady(Routine routine)
		{
			if (routine.awaited != null)
			{
				if (routine.awaitedOn != null && routine.awaitedOn.IsRunning(routine.awaited))
				{
					return false;
				}

				routine.awaited = null;
				routine.awaitedOn = null;
				return true;
			}

			return LocalTime >= routine.resumeAt;
		}

		private void Step(Routine routine)
		{
			routine.lastFrame = Time.frameCount;
			pendingHandle = null;
			pendingInstance = null;
			bool more;
			try
			{
				more = routine.enumerator.MoveNext();
			}
			catch (Exception e)
			{
				routine.done = true;
				pendingHandle = null;
				pendingInstance = null;
				Debug.LogException(e, this);
				return;
			}

			if (!more || routine.done)
			{
				routine.done = true;
				pendingHandle = null;
				pendingInstance = null;
				return;
			}

			float value = routine.enumerator.Current;
			if (float.IsNaN(value) && pendingHandle != null)
			{
				routine.awaited = pendingHandle;
				routine.awaitedOn = pendingInstance;
				routine.resumeAt = float.NegativeInfinity;
			}
			else
			{
				routine.resumeAt = float.IsNaN(value) ? float.NegativeInfinity : value;
			}

			pendingHandle = null;
			pendingInstance = null;
		}

		/// <summary>One routine this instance runs, with what it waits for.</summary>
		private sealed class Routine
		{
			internal readonly IEnumerator<float> enumerator;
			internal float resumeAt = float.NegativeInfinity;
			internal IEnumerator<float> awaited;
			internal Timing awaitedOn;
			internal int lastFrame = -1;
			internal bool done;

			internal Routine(IEnumerator<float> enumerator)
			{
				this.enumerator = enumerator;
			}
		}
	}
}
