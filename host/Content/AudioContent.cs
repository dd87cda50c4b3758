using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Audio;

namespace Host
{
	/// <summary>
	/// The game's audio: the main mixer (its snapshots, groups, the exposed volumes the settings
	/// set and the one the code fades), the sound groups and playlists of the Master Audio object,
	/// and the zone-mapped sound families.
	/// </summary>
	public static class AudioContent
	{
		public const string MasterVolume = "MasterVolume";
		public const string MusicVolume = "MusicVolume";
		public const string SfxVolume = "SFXVolume";
		public const string AmbienceVolume = "AmbienceVolume";

		/// <summary>The volume the code fades by name (an activator's trigger, the intro's fade in).</summary>
		public const string FadableVolume = "AAFadeble";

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

		/// <summary>The dialogue box's sounds (zone-mapped families).</summary>
		public const string DialogueProgressSound = "DialogueProgress";
		public const string DialogueEndSound = "DialogueEnd";

		/// <summary>
		/// The zone-mapped sound families: in every music zone, each plays the sound group of its own
		/// name (registered with the others).
		/// </summary>
		public static readonly string[] ZoneSoundFamilies = { DialogueProgressSound, DialogueEndSound };

		/// <summary>
		/// The music handler's playlist names by its serialized field: one playlist a music zone.
		/// "Silence" is also the one Cleanup and Credits change to by name.
		/// </summary>
		public static readonly Dictionary<string, string> MusicPlaylists = new Dictionary<string, string>
		{
			{ "silencePlaylistName", "Silence" },
			{ "westSettlementPlaylistName", "WestSettlement" },
			{ "westTemplePlaylistName", "WestTemple" },
			{ "westStatueIslanPlaylistName", "WestStatueIsland" },
			{ "eastLargeTreePlaylistName", "EastLargeTree" },
			{ "eastTemplePlaylistName", "EastTemple" },
			{ "northTemplePlaylistName", "NorthTemple" },
			{ "caveDronePlaylistName", "CaveDrone" },
			{ "westTempleDronePlaylistName", "WestTempleDrone" },
			{ "eastTempleDronePlaylistName", "EastTempleDrone" },
			{ "northTempleDronePlaylistName", "NorthTempleDrone" },
			{ "introCavePlaylistName", "IntroCave" },
			{ "hubCavePlaylistName", "HubCave" },
			{ "voidRealmPlaylistName", "VoidRealm" },
			{ "NorthKeyCavePlaylistName", "NorthKeyCave" },
			{ "EastKeyCavePlaylistName", "EastKeyCave" },
			{ "RiftCavePlaylistName", "RiftCave" },
			{ "FoxBearCavePlaylistName", "FoxBearCave" },
			{ "BearCavePlaylistName", "BearCave" },
		};

		/// <summary>The ambience controller's playlist: its songs are the ambiences of the zones.</summary>
		public const string AmbiencePlaylist = "Ambience";

		/// <summary>The ambience handler's names by its serialized field: songs of <see cref="AmbiencePlaylist"/>.</summary>
		public static readonly Dictionary<string, string> Ambiences = new Dictionary<string, string>
		{
			{ "silencePlaylistName", "ambience_silence" },
			{ "overworldPlaylistName", "ambience_overworld" },
			{ "southCavePlaylistName", "ambience_southCave" },
			{ "northCavePlaylistName", "ambience_northCave" },
			{ "westTemplePlaylistName", "ambience_westTemple" },
			{ "eastTemplePlaylistName", "ambience_eastTemple" },
			{ "northTemplePlaylistName", "ambience_northTemple" },
			{ "voidCorridorPlaylistName", "ambience_voidCorridor" },
			{ "voidRealmPlaylistName", "ambience_voidRealm" },
			{ "voidPrisonPlaylistName", "ambience_voidPrison" },
		};

		/// <summary>
		/// A music playlist's songs: one for each player state, in the order MusicHandler picks them
		/// (flying, running, standing still).
		/// </summary>
		private static string[] Songs(string playlist)
		{
			string[] states = Enum.GetNames(typeof(MusicHandler.PlayerState));
			return Array.ConvertAll(states, state => playlist + "_" + state);
		}

		public static void Register()
		{
			MainMixer = EngineHost.CreateAudioMixer(
				"MainMixer",
				new[] { "Standard", "InCloud" },
				new[] { "Master", "Master/Music", "Master/SFX", "Master/Ambience" },
				new Dictionary<string, float> { { MasterVolume, 0f }, { MusicVolume, 0f }, { SfxVolume, 0f }, { AmbienceVolume, 0f }, { FadableVolume, 0f } });

			MasterAudioHost.RegisterSoundGroups(SoundGroups);
			MasterAudioHost.RegisterSoundGroups(PlayerSoundGroups);
			MasterAudioHost.RegisterSoundGroups(ZoneSoundFamilies);
			foreach (string playlist in MusicPlaylists.Values)
			{
				MasterAudioHost.RegisterPlaylist(playlist, Songs(playlist));
			}

			MasterAudioHost.RegisterPlaylist(AmbiencePlaylist, new List<string>(Ambiences.Values).ToArray());
		}
	}
}
