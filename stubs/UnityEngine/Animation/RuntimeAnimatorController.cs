// Part of the engine stand-in (UnityEngine): RuntimeAnimatorController, the asset an animator plays:
// its layers and their states (the host makes them through EngineHost.CreateAnimatorController).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An animator controller: layers, each with its states (names, lengths) and behaviours.
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		[NonSerialized] internal readonly List<AnimatorControllerLayer> layers = new List<AnimatorControllerLayer>();

		internal RuntimeAnimatorController()
		{
		}

		/// <summary>The layer at <paramref name="index"/>, made (with the engine's default names) up to it if missing.</summary>
		internal AnimatorControllerLayer Layer(int index)
		{
			while (layers.Count <= index)
			{
				int i = layers.Count;
				layers.Add(new AnimatorControllerLayer(AnimatorControllerLayer.DefaultName(i), i == 0 ? 1f : 0f));
			}

			return layers[index];
		}
	}
}
