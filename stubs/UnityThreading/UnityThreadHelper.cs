// Stand-in for UnityThreading: the helper that makes the main thread's dispatcher, the shared task
// distributor and worker threads. Compiled into Game (it hands out the game's own
// UnityThreading.ActionThread), not into Plugins.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityThreading;

/// <summary>
/// The entry point of the threading library. On first use (on the main thread) it makes the main
/// dispatcher and a hidden object whose script runs the dispatcher's tasks each frame; when that object
/// goes (the engine shuts down), the threads it made are stopped and the dispatcher and distributor
/// disposed.
/// </summary>
public static class UnityThreadHelper
{
	private static readonly object sync = new object();
	private static readonly List<ThreadBase> threads = new List<ThreadBase>();
	private static UnityThreadHelperPump pump;

	/// <summary>The main thread's dispatcher: what is dispatched to it runs on the main thread, each frame.</summary>
	public static UnityThreading.Dispatcher Dispatcher
	{
		get
		{
			EnsureHelper();
			return UnityThreading.Dispatcher.Main;
		}
	}

	/// <summary>The shared distributor whose worker threads run what is dispatched to it.</summary>
	public static UnityThreading.TaskDistributor TaskDistributor
	{
		get
		{
			EnsureHelper();
			lock (sync)
			{
				return UnityThreading.TaskDistributor.MainNoThrow ?? new UnityThreading.TaskDistributor();
			}
		}
	}

	/// <summary>Makes the main dispatcher (on the calling thread) and, on the main thread, the object that pumps it.</summary>
	public static void EnsureHelper()
	{
		UnityThreading.Dispatcher main;
		lock (sync)
		{
			main = UnityThreading.Dispatcher.MainNoThrow ?? new UnityThreading.Dispatcher();
		}

		if (pump == null && UnityThreading.Dispatcher.CurrentNoThrow == main)
		{
			GameObject go = new GameObject("[UnityThreadHelper]");
			go.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(go);
			pump = go.AddComponent<UnityThreadHelperPump>();
		}
	}

	/// <summary>A worker thread that runs <paramref name="action"/> once.</summary>
	public static UnityThreading.ActionThread CreateThread(Action<UnityThreading.ActionThread> action, bool autoStartThread)
	{
		EnsureHelper();
		UnityThreading.ActionThread thread = new UnityThreading.ActionThread(action, autoStartThread);
		lock (sync)
		{
			threads.Add(thread);
		}

		return thread;
	}

	/// <summary>A worker thread that runs <paramref name="action"/> once.</summary>
	public static UnityThreading.ActionThread CreateThread(Action action, bool autoStartThread)
	{
		return CreateThread(thread => action(), autoStartThread);
	}

	/// <summary>The pump is going: stops the threads made here, then disposes the dispatcher and distributor.</summary>
	internal static void Shutdown(UnityThreadHelperPump from)
	{
		if (from != pump)
		{
			return;
		}

		ThreadBase[] made;
		lock (sync)
		{
			made = threads.ToArray();
			threads.Clear();
		}

		foreach (ThreadBase thread in made)
		{
			thread.Dispose();
		}

		lock (sync)
		{
			UnityThreading.TaskDistributor distributor = UnityThreading.TaskDistributor.MainNoThrow;
			if (distributor != null)
			{
				distributor.Dispose();
			}

			UnityThreading.Dispatcher main = UnityThreading.Dispatcher.MainNoThrow;
			if (main != null)
			{
				main.Dispose();
			}

			pump = null;
		}
	}
}
