using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Audio;

namespace Host
{
	/// <summary>
	/// The game's audio: the main mixer (its snapshots, groups and the exposed volumes the settings
	/// set) and the sound groups and playlists of the Master Audio object.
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

		/// <summary>
		/// The sound groups the player plays by name: its steps on each surface and in water (the
		/// surface's sound also on a jump), the smooth landing and the lantern drawn and put away.
		/// </summary>
		public static readonly string[] PlayerSoundGroups =
		{
			"step_stone", "step_grass", "step_sand", "step_snow", "step_ice", "step_hay", "step_lightMetal",
			"step_stoneIndoors", "step_woodPlanks", "step_woodSolid", "step_waterLow", "step_waterMedium",
			"step_waterHigh", "landing_smoothMain", "lantern_bringForth", "lantern_putBack",
		};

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
			MasterAudioHost.RegisterSoundGroups(PlayerSoundGroups);
			foreach (string playlist in Playlists)
			{
				MasterAudioHost.RegisterPlaylist(playlist);
			}
		}
	}
}
