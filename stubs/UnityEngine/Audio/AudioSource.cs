// Part of the engine stand-in (UnityEngine): AudioSource, a component that plays a clip. Nothing is
// heard: it keeps its settings and tracks its playback position on the loop's unscaled clock (the
// engine's audio runs on its own clock, not on scaled game time), so isPlaying and time answer as
// the engine does.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	/// <summary>The curves a source can be given over distance.</summary>
	public enum AudioSourceCurveType
	{
		CustomRolloff = 0,
		SpatialBlend = 1,
		ReverbZoneMix = 2,
		Spread = 3
	}

	/// <summary>
	/// Plays a clip (audibly nothing): it starts once live, as the engine's play on awake does; playing,
	/// pausing, stopping and the position in the clip are kept, and a clip stops once its length has played.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		private static readonly List<AudioSource> live = new List<AudioSource>();

		private AudioClip m_Clip;
		private float m_Volume = 1f;
		private float m_Pitch = 1f;
		private float m_MinDistance = 1f;
		private float m_MaxDistance = 500f;
		private AudioMixerGroup m_OutputAudioMixerGroup;
		private AnimationCurve m_CustomRolloffCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);
		private AnimationCurve m_ReverbZoneMixCurve = AnimationCurve.Constant(0f, 1f, 1f);
		private AnimationCurve m_SpreadCurve = AnimationCurve.Constant(0f, 1f, 0f);

		[NonSerialized] private bool playing;
		[NonSerialized] private bool paused;
		[NonSerialized] private float position;
		[NonSerialized] private float lastSync;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public float pitch
		{
			get { return m_Pitch; }
			set
			{
				Sync();
				m_Pitch = Mathf.Clamp(value, -3f, 3f);
			}
		}

		public float minDistance
		{
			get { return m_MinDistance; }
			set { m_MinDistance = Mathf.Max(0f, value); }
		}

		public float maxDistance
		{
			get { return m_MaxDistance; }
			set { m_MaxDistance = Mathf.Max(0.01f, value); }
		}

		public AudioMixerGroup outputAudioMixerGroup
		{
			get { return m_OutputAudioMixerGroup; }
			set { m_OutputAudioMixerGroup = value; }
		}

		/// <summary>True from Play until Stop or Pause, or until the clip has played to its end.</summary>
		public bool isPlaying
		{
			get
			{
				Sync();
				return playing && !paused;
			}
		}

		/// <summary>The playback position in seconds.</summary>
		public float time
		{
			get
			{
				Sync();
				return position;
			}

			set
			{
				Sync();
				float length = m_Clip == null ? 0f : m_Clip.length;
				position = Mathf.Clamp(value, 0f, length);
			}
		}

		/// <summary>The audio clock: the loop's unscaled time.</summary>
		private static float Clock
		{
			get { return Time.unscaledTime; }
		}

		public void Play()
		{
			if (!CanPlay())
			{
				return;
			}

			Sync();
			if (playing || paused)
			{
				position = 0f;
			}

			paused = false;
			playing = m_Clip != null;
		}

		public void Pause()
		{
			Sync();
			if (playing)
			{
				paused = true;
			}
		}

		public void UnPause()
		{
			Sync();
			paused = false;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			position = 0f;
		}

		/// <summary>Only a live source plays, as in the engine.</summary>
		private bool CanPlay()
		{
			if (liveEnabled)
			{
				return true;
			}

			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}

		/// <summary>A copy of the source's curve of the given kind.</summary>
		public AnimationCurve GetCustomCurve(AudioSourceCurveType type)
		{
			AnimationCurve curve;
			switch (type)
			{
				case AudioSourceCurveType.CustomRolloff:
					curve = m_CustomRolloffCurve;
					break;
				case AudioSourceCurveType.SpatialBlend:
					curve = AnimationCurve.Constant(0f, 1f, 0f);
					break;
				case AudioSourceCurveType.ReverbZoneMix:
					curve = m_ReverbZoneMixCurve;
					break;
				default:
					curve = m_SpreadCurve;
					break;
			}

			return Copy(curve);
		}

		private static AnimationCurve Copy(AnimationCurve curve)
		{
			if (curve == null)
			{
				return new AnimationCurve();
			}

			AnimationCurve copy = new AnimationCurve(curve.keys);
			copy.preWrapMode = curve.preWrapMode;
			copy.postWrapMode = curve.postWrapMode;
			return copy;
		}

		/// <summary>Brings the playback position up to the clock.</summary>
		private void Sync()
		{
			float now = Clock;
			float elapsed = now - lastSync;
			lastSync = now;
			if (!playing || paused || AudioListener.pause || elapsed <= 0f)
			{
				return;
			}

			if (m_Clip == null)
			{
				playing = false;
				position = 0f;
				return;
			}

			float length = m_Clip.length;
			position += elapsed * Mathf.Abs(m_Pitch);
			if (position < length)
			{
				return;
			}

			playing = false;
			position = 0f;
		}

		/// <summary>Brings every live source up to the clock (before the listener pauses or resumes).</summary>
		internal static void SyncAll()
		{
			foreach (AudioSource source in live.ToArray())
			{
				source.Sync();
			}
		}

		internal override void OnEngineEnable()
		{
			live.Add(this);
			lastSync = Clock;
			Play();
		}

		internal override void OnEngineDisable()
		{
			live.Remove(this);
			Stop();
		}

		internal static void Reset()
		{
			live.Clear();
		}
	}
}
