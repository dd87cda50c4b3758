// Part of the engine stand-in (UnityEngine): a layer of an animator controller, as the host defines
// it (name, default weight, states, behaviours on its state machine, transitions on triggers).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// One layer of a controller: its states (the first is the default) and its state machine's behaviours.
	/// </summary>
	internal sealed class AnimatorControllerLayer
	{
		internal readonly string name;
		internal readonly float defaultWeight;
		internal readonly int stateMachineHash;
		internal readonly List<AnimatorControllerState> states = new List<AnimatorControllerState>();
		internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		/// <summary>By trigger hash, the state that the trigger sends the layer to from any state.</summary>
		internal readonly Dictionary<int, AnimatorControllerState> transitions = new Dictionary<int, AnimatorControllerState>();

		internal AnimatorControllerLayer(string name, float defaultWeight)
		{
			this.name = name;
			this.defaultWeight = defaultWeight;
			stateMachineHash = Animator.StringToHash(name);
		}

		/// <summary>The state named "State" or "Layer.State", or null.</summary>
		internal AnimatorControllerState Find(string stateName)
		{
			int hash = Animator.StringToHash(stateName);
			return Find(hash);
		}

		/// <summary>The state with that short-name or full-path hash, or null.</summary>
		internal AnimatorControllerState Find(int hash)
		{
			foreach (AnimatorControllerState state in states)
			{
				if (state.shortNameHash == hash || state.fullPathHash == hash)
				{
					return state;
				}
			}

			return null;
		}

		/// <summary>The layer name the engine gives a layer at <paramref name="index"/>.</summary>
		internal static string DefaultName(int index)
		{
			return index == 0 ? "Base Layer" : "Layer " + index;
		}
	}
}
