using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Audio;

namespace Host
{
	/// <summary>
	/// The game's audio: the main mixer (its snapshots, groups and the exposed volumes the settings
	/// set), the sound groups and playlists of the Master Audio object, and the zone-mapped sound
	/// families.
	/// </summary>
	public static class AudioContent
	{
		public const string MasterVolume = "MasterVolume";
		public const string MusicVolume = "MusicVolume";
		public const string SfxVolume = "SFXVolume";
		public const string AmbienceVolume = "AmbienceVolume";

		/// <summary>The main mixer (made by <see cref="Register"/>).</summary>
		public static AudioMixer MainMixer { get; private set; }

		/// <summary>The sound groups the code plays by name.</summary>
		public static readonly string[] SoundGroups =
		{
			"bird_flap",
			"sfx_WAV_ambience_wind_extraInsideCloud",
			"sfx_WAV_creature_frogs_splash",
			"sfx_WAV_flyingThroughWater",
			"sfx_WAV_flythroughHoops",
			"sfx_WAV_introCave_growingCorruption",
			"sfx_WAV_westTemple_bridgeTurn",
			"sfx_WAV_westTemple_lightPuzzle",
			"sfx_WAV_WestKey_stone&boom",
			"sfx_WAV_wind_clouds_enter",
			"sfx_WAV_wind_clouds_exit",
		};

		/// <summary>The dialogue box's sounds (zone-mapped families).</summary>
		public const string DialogueProgressSound = "DialogueProgress";
		public const string DialogueEndSound = "DialogueEnd";

		/// <summary>
		/// The zone-mapped sound families: in every music zone, each plays the sound group of its own
		/// name (registered with the others).
		/// </summary>
		public static readonly string[] ZoneSoundFamilies = { DialogueProgressSound, DialogueEndSound };

		/// <summary>The playlists the code changes to by name.</summary>
		public static readonly string[] Playlists = { "Silence" };

		public static void Register()
		{
			MainMixer = EngineHost.CreateAudioMixer(
				"MainMixer",
				new[] { "Standard", "InCloud" },
				new[] { "Master", "Master/Music", "Master/SFX", "Master/Ambience" },
				new Dictionary<string, float> { { MasterVolume, 0f }, { MusicVolume, 0f }, { SfxVolume, 0f }, { AmbienceVolume, 0f } });

			MasterAudioHost.RegisterSoundGroups(SoundGroups);
			MasterAudioHost.RegisterSoundGroups(ZoneSoundFamilies);
			foreach (string playlist in Playlists)
			{
				MasterAudioHost.RegisterPlaylist(playlist);
			}
		}
	}
}
