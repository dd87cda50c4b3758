// Stand-in for Behavior Designer: the manager that ticks every enabled behaviour tree each frame,
// with the game's own addition, PlayerPosition.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// Ticks the enabled trees in its Update (an exception in one tree is logged and the others still
	/// tick). It is made on its own object when the first tree is enabled, and kept across scene loads.
	/// </summary>
	public class BehaviorManager : MonoBehaviour
	{
		/// <summary>The manager, once a tree has been enabled.</summary>
		public static BehaviorManager instance;

		[NonSerialized]
		private readonly List<Behavior> behaviors = new List<Behavior>();

		/// <summary>The player's position, which the game keeps here for its trees.</summary>
		public Vector3 PlayerPosition { get; set; }

		internal static BehaviorManager Ensure()
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Behavior Manager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<BehaviorManager>();
			}

			return instance;
		}

		internal void Add(Behavior behavior)
		{
			if (!behaviors.Contains(behavior))
			{
				behaviors.Add(behavior);
			}
		}

		internal void Remove(Behavior behavior)
		{
			behaviors.Remove(behavior);
		}

		private void Awake()
		{
			instance = this;
		}

		private void Update()
		{
			foreach (Behavior behavior in behaviors.ToArray())
			{
				if (behavior == null || !behavior.isActiveAndEnabled || !behaviors.Contains(behavior))
				{
					continue;
				}

				try
				{
					behavior.Tick();
				}
				catch (Exception e)
				{
					Debug.LogException(e, behavior);
				}
			}
		}

		private void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
