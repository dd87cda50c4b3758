// Part of the engine stand-in (UnityEngine): how components wake (Awake), are enabled and disabled
// (OnEnable, OnDisable) as game objects are created, activated and deactivated.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Activation
	{
		private static int deferDepth;
		private static readonly List<Component> pending = new List<Component>();

		internal static bool Deferring
		{
			get { return deferDepth > 0; }
		}

		/// <summary>Holds back Awake and OnEnable until the matching <see cref="EndDefer"/>.</summary>
		internal static void BeginDefer()
		{
			deferDepth++;
		}

		internal static void EndDefer()
		{
			deferDepth--;
			if (deferDepth > 0)
			{
				return;
			}

			while (pending.Count > 0)
			{
				List<Component> batch = new List<Component>(pending);
				pending.Clear();
				foreach (Component c in batch)
				{
					if (!c.destroyed && c.owner != null && c.owner.activeInHierarchy)
					{
						Wake(c);
					}
				}
			}
		}

		internal static void Reset()
		{
			deferDepth = 0;
			pending.Clear();
		}

		/// <summary>A component was just added to a game object.</summary>
		internal static void Added(Component c)
		{
			if (Deferring)
			{
				pending.Add(c);
			}
			else if (c.owner.activeInHierarchy)
			{
				Wake(c);
			}
		}

		/// <summary>Awake (once), then OnEnable where the behaviour is enabled.</summary>
		private static void Wake(Component c)
		{
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null && !script.awoken)
			{
				script.awoken = true;
				PlayerLoop.Track(script);
				Messages.Call(script, "Awake");
			}

			Behaviour behaviour = c as Behaviour;
			if (behaviour != null)
			{
				EnableIfLive(behaviour);
			}
		}

		internal static void EnableIfLive(Behaviour behaviour)
		{
			if (behaviour.liveEnabled || behaviour.destroyed || !behaviour.enabled || !behaviour.owner.activeInHierarchy)
			{
				return;
			}

			MonoBehaviour script = behaviour as MonoBehaviour;
			if (script != null && !script.awoken)
			{
				if (Deferring)
				{
					pending.Add(script);
				}
				else
				{
					Wake(script);
				}

				return;
			}

			behaviour.liveEnabled = true;
			behaviour.OnEngineEnable();
			if (script != null)
			{
				Messages.Call(script, "OnEnable");
			}
		}

		internal static void Disable(Behaviour behaviour)
		{
			behaviour.liveEnabled = false;
			behaviour.OnEngineDisable();
			MonoBehaviour script = behaviour as MonoBehaviour;
			if (script != null)
			{
				Messages.Call(script, "OnDisable");
				if (script.owner == null || !script.owner.activeInHierarchy)
				{
					script.StopAllCoroutines();
				}
			}
		}

		/// <summary>The behaviours under <paramref name="root"/> that are enabled and live now.</summary>
		internal static List<Behaviour> CollectActive(GameObject root)
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in root.Hierarchy(true))
			{
				foreach (Component c in go.components)
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.liveEnabled)
					{
						live.Add(b);
					}
				}
			}

			return live;
		}

		/// <summary>
		/// After an active-state or parent change under <paramref name="root"/>: disables what is no
		/// longer live, then wakes and enables what now is.
		/// </summary>
		internal static void Refresh(GameObject root, List<Behaviour> before)
		{
			foreach (Behaviour b in before)
			{
				if (b.liveEnabled && !b.isActiveAndEnabled)
				{
					Disable(b);
				}
			}

			if (root.destroyed || !root.activeInHierarchy)
			{
				return;
			}

			foreach (GameObject go in new List<GameObject>(root.Hierarchy(false)))
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed || !go.activeInHierarchy)
					{
						continue;
					}

					MonoBehaviour script = c as MonoBehaviour;
					if (script != null && !script.awoken)
					{
						if (Deferring)
						{
							pending.Add(script);
						}
						else
						{
							Wake(script);
						}
					}
					else if (c is Behaviour)
					{
						EnableIfLive((Behaviour)c);
					}
				}
			}
		}

		/// <summary>Disables every behaviour in the list (the object is going away).</summary>
		internal static void Deactivate(List<Behaviour> live)
		{
			foreach (Behaviour b in live)
			{
				if (b.liveEnabled)
				{
					Disable(b);
				}
			}
		}
	}
}
