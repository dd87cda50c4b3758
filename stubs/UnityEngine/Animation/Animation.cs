// Part of the engine stand-in (UnityEngine): Animation, the legacy component that plays clips by
// name. It keeps its clips and their states; nothing plays and nothing is posed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plays named clips (the legacy animation system): one state per clip, with its speed.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		private AnimationClip m_Animation = null;
		private List<AnimationClip> m_Animations = new List<AnimationClip>();

		[NonSerialized] private readonly List<AnimationState> states = new List<AnimationState>();

		/// <summary>The default clip.</summary>
		public AnimationClip clip
		{
			get { return m_Animation; }
		}

		/// <summary>The state of the clip with that name, or null.</summary>
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState state in States())
				{
					if (state.name == name)
					{
						return state;
					}
				}

				return null;
			}
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return m_Animation != null && Play(m_Animation.name);
		}

		/// <summary>Plays the named clip: false, with the engine's warning, when there is none.</summary>
		public bool Play(string animation)
		{
			if (this[animation] == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' to this animation.");
				return false;
			}

			return true;
		}

		/// <summary>Stops every clip: nothing plays, so nothing changes.</summary>
		public void Stop()
		{
		}

		/// <summary>The states, made from the clips when first needed.</summary>
		private List<AnimationState> States()
		{
			if (states.Count == 0)
			{
				foreach (AnimationClip c in m_Animations)
				{
					if (c != null)
					{
						states.Add(new AnimationState(c.name));
					}
				}

				if (m_Animation != null && !m_Animations.Contains(m_Animation))
				{
					states.Add(new AnimationState(m_Animation.name));
				}
			}

			return states;
		}
	}
}
