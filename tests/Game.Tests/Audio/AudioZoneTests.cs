using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

namespace Game.Tests.Audio
{
	public class AudioZoneTests
	{
		/// <summary>The scene's playlist controllers, wired as SetupPlaylists holds them.</summary>
		private static void PlaylistControllersInScene(out PlaylistController music, out PlaylistController ambience)
		{
			GameObject go = new GameObject("PlaylistControllers");
			music = new GameObject("MusicPlaylist").AddComponent<PlaylistController>();
			ambience = new GameObject("AmbiencePlaylist").AddComponent<PlaylistController>();
			SetupPlaylists setup = go.AddComponent<SetupPlaylists>();
			Engine.Set(setup, "musicController", music);
			Engine.Set(setup, "ambienceController", ambience);
		}

		[Fact]
		public void MusicChangesToTheZoneHeldAloneAfterTheFade()
		{
			Engine.Fresh();
			MasterAudioHost.RegisterPlaylist("Settlement", "settlement_fly", "settlement_run", "settlement_still");
			MasterAudioHost.RegisterPlaylist("Temple", "temple_fly", "temple_run", "temple_still");
			PlaylistController music = null;
			PlaylistController ambience;
			MusicHandler handler = null;
			Player player = null;
			Engine.Build(() =>
			{
				PlaylistControllersInScene(out music, out ambience);
				handler = new GameObject("MusicHandler").AddComponent<MusicHandler>();
				Engine.Set(handler, "westSettlementPlaylistName", "Settlement");
				Engine.Set(handler, "westTemplePlaylistName", "Temple");
				Engine.Set(handler, "fadeOutCurve", AnimationCurve.Linear(0, 1, 1, 0));
				Engine.Set(handler, "fadeInCurve", AnimationCurve.Linear(0, 0, 1, 1));
				Engine.Set(NpcRig.TriggerBox<MusicZoneTrigger>("Settlement", new Vector3(10, 0, 0), new Vector3(10, 10, 10)),
					"musicZone", MusicHandler.MusicZone.WestSettlement);
				Engine.Set(NpcRig.TriggerBox<MusicZoneTrigger>("Temple", new Vector3(20, 0, 0), new Vector3(10, 10, 10)),
					"musicZone", MusicHandler.MusicZone.WestTemple);
				player = NpcRig.Player(Vector3.zero);
			});
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(10, 0, 0));
			Engine.Run(0.5f);
			Assert.True(handler.IsFading);
			Assert.True(music._playlistVolume < 1);
			Assert.Equal(string.Empty, music.PlaylistName);

			Engine.RunUntil(() => !handler.IsFading, 5, "the music faded out and in again");
			Assert.Equal("Settlement", music.PlaylistName);
			Assert.Equal("settlement_still", MasterAudioHost.CurrentSong(music));
			Assert.Equal(1f, music._playlistVolume);

			// Stepping into the overlapping temple zone holds two zones: the music stays.
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Engine.Run(3);
			Assert.Equal("Settlement", music.PlaylistName);

			// Leaving the settlement leaves the temple zone alone: its music follows.
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Engine.RunUntil(() => music.PlaylistName == "Temple" && !handler.IsFading, 5, "the temple music");
			Assert.Equal("temple_still", MasterAudioHost.CurrentSong(music));
		}

		[Fact]
		public void AmbienceFollowsTheFirstZoneEntered()
		{
			Engine.Fresh();
			MasterAudioHost.RegisterPlaylist("Ambience", "overworld_wind", "south_cave_drips", "north_cave_wind");
			PlaylistController music;
			PlaylistController ambience = null;
			Player player = null;
			Engine.Build(() =>
			{
				PlaylistControllersInScene(out music, out ambience);
				AmbienceHandler handler = new GameObject("AmbienceHandler").AddComponent<AmbienceHandler>();
				Engine.Set(handler, "overworldPlaylistName", "overworld_wind");
				Engine.Set(handler, "southCavePlaylistName", "south_cave_drips");
				Engine.Set(handler, "northCavePlaylistName", "north_cave_wind");
				Engine.Set(NpcRig.TriggerBox<AmbienceZoneTrigger>("SouthCave", new Vector3(10, 0, 0), new Vector3(10, 10, 10)),
					"ambienceZone", AmbienceHandler.AmbienceZone.SouthCave);
				Engine.Set(NpcRig.TriggerBox<AmbienceZoneTrigger>("NorthCave", new Vector3(20, 0, 0), new Vector3(10, 10, 10)),
					"ambienceZone", AmbienceHandler.AmbienceZone.NorthCave);
				player = NpcRig.Player(Vector3.zero);
			});
			ambience.ChangePlaylist("Ambience");
			Engine.Run(0.1f);

			NpcRig.Walk(player, new Vector3(10, 0, 0));
			Assert.Equal("south_cave_drips", MasterAudioHost.CurrentSong(ambience));
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal("south_cave_drips", MasterAudioHost.CurrentSong(ambience));
			NpcRig.Walk(player, new Vector3(5, 0, 0));
			Assert.Equal("north_cave_wind", MasterAudioHost.CurrentSong(ambience));
		}
	}
}
