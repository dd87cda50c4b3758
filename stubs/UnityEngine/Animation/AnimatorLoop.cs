// Part of the engine stand-in (UnityEngine): advances the live animators each frame (or each physics
// step, or on unscaled time, as their update mode says).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The engine's animation update: the live animators, advanced from the player loop.
	/// </summary>
	internal static class AnimatorLoop
	{
		private static readonly List<Animator> animators = new List<Animator>();

		static AnimatorLoop()
		{
			PlayerLoop.EarlyUpdate += Frame;
			PlayerLoop.PhysicsStep += PhysicsStep;
		}

		internal static void Add(Animator animator)
		{
			if (!animators.Contains(animator))
			{
				animators.Add(animator);
			}
		}

		internal static void Remove(Animator animator)
		{
			animators.Remove(animator);
		}

		internal static void Reset()
		{
			animators.Clear();
		}

		private static void Frame()
		{
			foreach (Animator animator in animators.ToArray())
			{
				if (animator.liveEnabled && animator.updateMode != AnimatorUpdateMode.AnimatePhysics)
				{
					animator.Advance(animator.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
				}
			}
		}

		private static void PhysicsStep()
		{
			foreach (Animator animator in animators.ToArray())
			{
				if (animator.liveEnabled && animator.updateMode == AnimatorUpdateMode.AnimatePhysics)
				{
					animator.Advance(Time.fixedDeltaTime);
				}
			}
		}
	}
}
