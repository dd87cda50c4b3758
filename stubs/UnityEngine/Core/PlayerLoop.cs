// Part of the engine stand-in (UnityEngine): the player loop. Each frame: FixedUpdate steps (with
// the physics stand-in), Start for new scripts, Update, coroutines, LateUpdate,
// scene loading, end-of-frame coroutines and the destruction of what was destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		internal enum Phase
		{
			FixedUpdate,
			Update,
			EndOfFrame
		}

		private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		private static readonly HashSet<MonoBehaviour> tracked = new HashSet<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		private static float fixedAccumulator;

		/// <summary>Runs after each FixedUpdate step: the physics stand-in moves bodies and sends triggers.</summary>
		internal static event Action PhysicsStep;

		/// <summary>Runs each frame before Update: engine parts that work per frame (animators, event system input).</summary>
		internal static event Action EarlyUpdate;

		/// <summary>Runs each frame after LateUpdate.</summary>
		internal static event Action PostLateUpdate;

		internal static void Reset()
		{
			scripts.Clear();
			tracked.Clear();
			destroyQueue.Clear();
			fixedAccumulator = 0f;
		}

		internal static void Track(MonoBehaviour script)
		{
			if (tracked.Add(script))
			{
				scripts.Add(script);
			}
		}

		internal static void Forget(Component component)
		{
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null && tracked.Remove(script))
			{
				scripts.Remove(script);
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj.destroyQueued && delay <= 0f)
			{
				return;
			}

			obj.destroyQueued = delay <= 0f;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static IEnumerable<MonoBehaviour> Scripts
		{
			get { return scripts.ToArray(); }
		}

		/// <summary>One frame of <paramref name="deltaTime"/> unscaled seconds.</summary>
		internal static void Frame(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			Input.BeginFrame();

			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				RunStarts();
				Time.inFixedTimeStep = true;
				Time.fixedTime += Time.fixedDeltaTime;
				Send("FixedUpdate");
				Resume(Phase.FixedUpdate);
				if (PhysicsStep != null)
				{
					PhysicsStep();
				}

				Time.inFixedTimeStep = false;
			}

			RunStarts();
			if (EarlyUpdate != null)
			{
				EarlyUpdate();
			}

			Send("Update");
			Resume(Phase.Update);
			RunStarts();
			Send("LateUpdate");
			if (PostLateUpdate != null)
			{
				PostLateUpdate();
			}

			SceneRegistry.ProcessLoads();
			Resume(Phase.EndOfFrame);
			RunDestroys();
		}

		private static void RunStarts()
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (!script.started && script.liveEnabled && !script.destroyed)
				{
					script.started = true;
					Messages.Call(script, "Start");
				}
			}
		}

		private static void Send(string message)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (script.started && script.liveEnabled && !script.destroyed)
				{
					Messages.Call(script, message);
				}
			}
		}

		private static void Resume(Phase phase)
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (script.coroutines.Count == 0)
				{
					continue;
				}

				foreach (Coroutine c in script.coroutines.ToArray())
				{
					if (!c.done && !script.destroyed && c.Ready(phase))
					{
						c.Advance();
					}
				}
			}
		}

		private static void RunDestroys()
		{
			for (int i = 0; i < destroyQueue.Count; i++)
			{
				KeyValuePair<Object, float> entry = destroyQueue[i];
				if (entry.Value > Time.time)
				{
					continue;
				}

				destroyQueue.RemoveAt(i--);
				if (!entry.Key.destroyed)
				{
					entry.Key.DestroyNow();
				}
			}
		}
	}
}
