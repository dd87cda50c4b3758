// Stand-in for Master Audio (DarkTonic): the central component and its static play API. Plain: it keeps
// which sounds were asked for and what is set, and plays nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	/// <summary>
	/// The scene's Master Audio object. Its sound groups and playlists are the ones the host registered
	/// (<see cref="MasterAudioHost"/>). Sounds play only once a Master Audio object has woken up; a
	/// sound of a group that does not exist plays nothing and gives no result, as in the real library.
	/// Each group gets one variation object under the Master Audio object the first time it plays.
	/// </summary>
	public class MasterAudio : MonoBehaviour
	{
		/// <summary>The group name that means "no sound" (the inspector's empty choice).</summary>
		private const string NoGroupName = "[None]";

		/// <summary>A playlist: a name and its songs.</summary>
		[Serializable]
		public class Playlist
		{
			public string playlistName = string.Empty;

			public List<MusicSetting> MusicSettings = new List<MusicSetting>();
		}

		internal static readonly HashSet<string> groupNames = new HashSet<string>();
		internal static readonly Dictionary<string, Playlist> playlists = new Dictionary<string, Playlist>();
		internal static readonly List<string> playedSounds = new List<string>();
		internal static readonly HashSet<string> warned = new HashSet<string>();

		/// <summary>How many names <see cref="MasterAudioHost.PlayedSounds"/> keeps (the oldest go first).</summary>
		internal const int PlayedSoundsKept = 1000;

		private static MasterAudio instance;
		private static float masterVolumeLevel = 1f;
		private static float playlistMasterVolume = 1f;

		[NonSerialized] private Dictionary<string, SoundGroupVariation> variations;

		/// <summary>How far its loading has come: nothing is ever pending here, so 1.</summary>
		public float Progress
		{
			get { return 1f; }
		}

		/// <summary>The master volume of every sound group.</summary>
		public static float MasterVolumeLevel
		{
			get { return masterVolumeLevel; }
			set { masterVolumeLevel = value; }
		}

		/// <summary>The master volume of every playlist.</summary>
		public static float PlaylistMasterVolume
		{
			get { return playlistMasterVolume; }
			set { playlistMasterVolume = value; }
		}

		private void Awake()
		{
			if (instance == null)
			{
				instance = this;
			}
		}

		private void OnDestroy()
		{
			if (ReferenceEquals(instance, this))
			{
				instance = null;
			}
		}

		public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Play(sType, null, null, volumePercentage, pitch, delaySoundTime);
		}

		public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Succeeded(Play(sType, null, null, volumePercentage, pitch, delaySoundTime));
		}

		public static PlaySoundResult PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Play(sType, sourceTrans, null, volumePercentage, pitch, delaySoundTime);
		}

		public static bool PlaySound3DAtTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Succeeded(Play(sType, sourceTrans, null, volumePercentage, pitch, delaySoundTime));
		}

		public static bool PlaySound3DFollowTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Succeeded(Play(sType, sourceTrans, null, volumePercentage, pitch, delaySoundTime));
		}

		public static PlaySoundResult PlaySound3DAtVector3(string sType, Vector3 sourcePosition, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Play(sType, null, sourcePosition, volumePercentage, pitch, delaySoundTime);
		}

		public static bool PlaySound3DAtVector3AndForget(string sType, Vector3 sourcePosition, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
		{
			return Succeeded(Play(sType, null, sourcePosition, volumePercentage, pitch, delaySoundTime));
		}

		/// <summary>Fires a custom event; no receiver of custom events stands in the scenes here.</summary>
		public static void FireCustomEvent(string customEventName, Transform eventOrigin, bool logDupe = true)
		{
		}

		internal static void ResetState()
		{
			groupNames.Clear();
			playlists.Clear();
			playedSounds.Clear();
			warned.Clear();
			instance = null;
			masterVolumeLevel = 1f;
			playlistMasterVolume = 1f;
		}

		private static bool Succeeded(PlaySoundResult result)
		{
			return result != null && (result.SoundPlayed || result.SoundScheduled);
		}

		private static PlaySoundResult Play(string sType, Transform sourceTrans, Vector3? sourcePosition, float volumePercentage, float? pitch, float delaySoundTime)
		{
			if (string.IsNullOrEmpty(sType) || sType == NoGroupName)
			{
				return null;
			}

			if (instance == null)
			{
				WarnOnce(string.Empty, "MasterAudio: no Master Audio object is set up in the scene; sounds cannot play.");
				return null;
			}

			if (!groupNames.Contains(sType))
			{
				WarnOnce(sType, "MasterAudio: could not locate the sound group '" + sType + "'.");
				return null;
			}

			SoundGroupVariation variation = instance.VariationOf(sType);
			if (sourceTrans != null)
			{
				variation.transform.position = sourceTrans.position;
			}
			else if (sourcePosition.HasValue)
			{
				variation.transform.position = sourcePosition.Value;
			}

			variation.Begin(volumePercentage, pitch ?? 1f);

			playedSounds.Add(sType);
			if (playedSounds.Count > PlayedSoundsKept)
			{
				playedSounds.RemoveAt(0);
			}

			PlaySoundResult result = new PlaySoundResult();
			result.ActingVariation = variation;
			result.SoundPlayed = delaySoundTime <= 0f;
			result.SoundScheduled = delaySoundTime > 0f;
			return result;
		}

		private static void WarnOnce(string key, string message)
		{
			if (warned.Add(key))
			{
				Debug.LogWarning(message);
			}
		}

		private SoundGroupVariation VariationOf(string groupName)
		{
			if (variations == null)
			{
				variations = new Dictionary<string, SoundGroupVariation>();
			}

			SoundGroupVariation variation;
			if (variations.TryGetValue(groupName, out variation) && variation != null)
			{
				return variation;
			}

			GameObject go = new GameObject(groupName);
			go.transform.SetParent(transform, false);
			go.AddComponent<AudioSource>();
			variation = go.AddComponent<SoundGroupVariation>();
			variations[groupName] = variation;
			return variation;
		}
	}
}
