// Part of the engine stand-in (UnityEngine): Animation, the legacy component that plays clips by
// name. Nothing is posed: each playing state's time advances with game time, and a clip stops (and
// rewinds) once it has played its length, forwards or backwards (unless its clip loops).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plays named clips (the legacy animation system): one state per clip, with speed and time.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		private AnimationClip m_Animation;
		private List<AnimationClip> m_Animations = new List<AnimationClip>();
		private List<string> m_Names = new List<string>();
		private bool m_PlayAutomatically = true;

		[NonSerialized] private readonly List<AnimationState> states = new List<AnimationState>();

		/// <summary>The default clip.</summary>
		public AnimationClip clip
		{
			get { return m_Animation; }
			set { m_Animation = value; }
		}

		/// <summary>Whether any clip is playing.</summary>
		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in States())
				{
					if (state.enabled)
					{
						return true;
					}
				}

				return false;
			}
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

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return m_Animation != null && Play(m_Animation.name);
		}

		/// <summary>
		/// Plays the named clip and stops the others. A clip that already plays goes on; one that
		/// starts at its end (for its direction) starts from the other end.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' to this animation.");
				return false;
			}

			foreach (AnimationState state in states)
			{
				if (state != target && state.enabled)
				{
					StopState(state);
				}
			}

			if (!target.enabled)
			{
				if (target.speed >= 0f && target.time >= target.length)
				{
					target.time = 0f;
				}
				else if (target.speed < 0f && target.time <= 0f)
				{
					target.time = target.length;
				}

				target.enabled = true;
			}

			return true;
		}

		/// <summary>Stops every clip and rewinds it.</summary>
		public void Stop()
		{
			foreach (AnimationState state in States())
			{
				StopState(state);
			}
		}

		private static void StopState(AnimationState state)
		{
			state.enabled = false;
			state.time = 0f;
		}

		/// <summary>The states, made from the clips when first needed.</summary>
		private List<AnimationState> States()
		{
			if (states.Count == 0)
			{
				for (int i = 0; i < m_Animations.Count; i++)
				{
					if (m_Animations[i] != null)
					{
						string name = i < m_Names.Count && m_Names[i] != null ? m_Names[i] : m_Animations[i].name;
						states.Add(new AnimationState(m_Animations[i], name));
					}
				}

				if (m_Animation != null && !m_Animations.Contains(m_Animation))
				{
					states.Add(new AnimationState(m_Animation, m_Animation.name));
				}
			}

			return states;
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in states)
			{
				if (!state.enabled)
				{
					continue;
				}

				state.time += deltaTime * state.speed;
				if (state.time < state.length && state.time >= 0f)
				{
					continue;
				}

				WrapMode wrap = state.clip.wrapModeValue;
				if ((wrap == WrapMode.Loop || wrap == WrapMode.PingPong) && state.length > 0f)
				{
					state.time = Mathf.Repeat(state.time, state.length);
				}
				else if (wrap == WrapMode.ClampForever)
				{
					state.time = Mathf.Clamp(state.time, 0f, state.length);
				}
				else
				{
					StopState(state);
				}
			}
		}

		internal override void OnEngineEnable()
		{
			AnimatorLoop.Add(this);
			if (m_PlayAutomatically && m_Animation != null)
			{
				Play();
			}
		}

		internal override void OnEngineDisable()
		{
			AnimatorLoop.Remove(this);
			Stop();
		}
	}
}
