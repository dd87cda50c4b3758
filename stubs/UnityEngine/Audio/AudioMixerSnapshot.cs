// Part of the engine stand-in (UnityEngine): UnityEngine.Audio — AudioMixerSnapshot, a stored state of a mixer.
namespace UnityEngine.Audio
{
	/// <summary>
	/// A named state of its mixer; transitioning to it makes it the mixer's current snapshot.
	/// </summary>
	public class AudioMixerSnapshot : Object
	{
		private AudioMixer m_AudioMixer;

		private AudioMixerSnapshot()
		{
		}

		internal AudioMixerSnapshot(AudioMixer mixer, string name)
		{
			m_AudioMixer = mixer;
			this.name = name;
		}

		/// <summary>Makes this the mixer's current snapshot (the blend over <paramref name="timeToReach"/> is not computed).</summary>
		public void TransitionTo(float timeToReach)
		{
			if (m_AudioMixer != null)
			{
				m_AudioMixer.CurrentSnapshot = this;
			}
		}
	}
}
