// Stand-in for Master Audio (DarkTonic): one variation of a sound group (the object that plays it).
using System;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	/// <summary>
	/// The variation a sound group plays through; its object also holds an AudioSource, whose volume
	/// follows the variation's. It plays nothing: it keeps whether it is playing and at what volume.
	/// </summary>
	public class SoundGroupVariation : MonoBehaviour
	{
		[NonSerialized] internal bool playing;
		[NonSerialized] internal float volumePercentage = 1f;
		[NonSerialized] internal float pitch = 1f;

		/// <summary>Stops the sound this variation plays.</summary>
		public void Stop()
		{
			playing = false;
		}

		/// <summary>Sets the volume to a share (0..1) of the group's own volume.</summary>
		public void AdjustVolume(float volumePercentage)
		{
			this.volumePercentage = volumePercentage;
			AudioSource source = GetComponent<AudioSource>();
			if (source != null)
			{
				source.volume = volumePercentage;
			}
		}

		internal void Begin(float volume, float pitch)
		{
			this.pitch = pitch;
			playing = true;
			AdjustVolume(volume);
		}
	}
}
