// Stand-in for the Galaxy SDK: the state of the stand-in (started, signed in, listeners, pending
// notifications, achievements of the run) that the SDK's parts share.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Galaxy.Api
{
	/// <summary>
	/// What the stand-in keeps for the run. Notifications wait here until the next ProcessData.
	/// </summary>
	internal static class GalaxyState
	{
		internal static bool initialized;
		internal static bool signedIn;

		private static readonly Dictionary<ListenerType, List<IGalaxyListener>> listeners = new Dictionary<ListenerType, List<IGalaxyListener>>();
		private static readonly List<System.Action> pending = new List<System.Action>();

		/// <summary>Achievement name → unlock time (seconds since 1970); absent when locked.</summary>
		internal static readonly Dictionary<string, uint> achievements = new Dictionary<string, uint>();

		/// <summary>Achievements unlocked since the last store.</summary>
		internal static readonly List<string> unstored = new List<string>();

		internal static void Register(ListenerType type, IGalaxyListener listener)
		{
			lock (listeners)
			{
				List<IGalaxyListener> list;
				if (!listeners.TryGetValue(type, out list))
				{
					list = new List<IGalaxyListener>();
					listeners[type] = list;
				}

				if (!list.Contains(listener))
				{
					list.Add(listener);
				}
			}
		}

		/// <summary>Queues a notification for the next ProcessData.</summary>
		internal static void Post(System.Action notification)
		{
			lock (pending)
			{
				pending.Add(notification);
			}
		}

		/// <summary>Delivers the notifications queued before the call.</summary>
		internal static void Deliver()
		{
			System.Action[] batch;
			lock (pending)
			{
				batch = pending.ToArray();
				pending.Clear();
			}

			foreach (System.Action notification in batch)
			{
				notification();
			}
		}

		/// <summary>Calls <paramref name="call"/> on each listener of <paramref name="type"/> that is a <typeparamref name="T"/>.</summary>
		internal static void Notify<T>(ListenerType type, Action<T> call) where T : IGalaxyListener
		{
			IGalaxyListener[] targets;
			lock (listeners)
			{
				List<IGalaxyListener> list;
				if (!listeners.TryGetValue(type, out list))
				{
					return;
				}

				targets = list.ToArray();
			}

			foreach (IGalaxyListener listener in targets)
			{
				T typed = listener as T;
				if (typed == null)
				{
					continue;
				}

				try
				{
					call(typed);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		internal static void DropPending()
		{
			lock (pending)
			{
				pending.Clear();
			}
		}

		internal static void Reset()
		{
			initialized = false;
			signedIn = false;
			DropPending();
			lock (listeners)
			{
				listeners.Clear();
			}

			achievements.Clear();
			unstored.Clear();
		}

		/// <summary>Throws the SDK's error unless Init has run.</summary>
		internal static void RequireInitialized()
		{
			if (!initialized)
			{
				throw new GalaxyInstance.InvalidStateError("Galaxy Peer is not initialized");
			}
		}

		/// <summary>Throws the SDK's error unless a user is signed in.</summary>
		internal static void RequireSignedIn()
		{
			RequireInitialized();
			if (!signedIn)
			{
				throw new GalaxyInstance.InvalidStateError("The user is not signed in");
			}
		}
	}
}
