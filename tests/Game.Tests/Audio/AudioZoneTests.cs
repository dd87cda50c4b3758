using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

namespace Game.Tests.Audio
{
	public class AudioZoneTests
	{
		/// <summary>Two zones of the intro cave beside the spawn point, the second touching the first.</summary>
		private static void Zones<T>(string field, object first, object second) where T : Component
		{
			Engine.Set(NpcRig.TriggerBox<T>("First", MenusRig.AheadOfSpawn(0f) + new Vector3(10, 0, 0), new Vector3(10, 10, 10)), field, first);
			Engine.Set(NpcRig.TriggerBox<T>("Second", MenusRig.AheadOfSpawn(0f) + new Vector3(20, 0, 0), new Vector3(10, 10, 10)), field, second);
		}

		[Fact]
		public void MusicChangesToTheZoneHeldAloneAfterTheFade()
		{
			using (MenusRig.StartSession(() => Zones<MusicZoneTrigger>("musicZone", MusicHandler.MusicZone.IntroCave, MusicHandler.MusicZone.CaveDrone)))
			{
				PlaylistController music = PlaylistControllers.MusicController;
				MusicHandler handler = MusicHandler.Instance;
				global::Player player = global::Player.Instance;

				// A step of ten along x puts the player in the first zone only. The two later
				// steps of five reach the shared edge, then the second zone alone.
				NpcRig.Walk(player, new Vector3(10, 0, 0));
				Engine.Run(0.5f);
				// Half a second in, the fade-out is running and the playlist is not yet the new
				// zone's.
				Assert.True(handler.IsFading);
				Assert.True(music._playlistVolume < 1);
				Assert.NotEqual("IntroCave", music.PlaylistName);

				Engine.RunUntil(() => !handler.IsFading, 5, "the music faded out and in again");
				Assert.Equal("IntroCave", music.PlaylistName);
				Assert.Equal("IntroCave_Running", MasterAudioHost.CurrentSong(music));
				Assert.Equal(1f, music._playlistVolume);

				// Stepping into the touching drone zone holds two zones: the music stays.
				NpcRig.Walk(player, new Vector3(5, 0, 0));
				Engine.Run(3);
				Assert.Equal("IntroCave", music.PlaylistName);

				// Leaving the first zone leaves the drone zone alone: its music follows.
				NpcRig.Walk(player, new Vector3(5, 0, 0));
				// The drone music also waits out a fade, so this waits on both the playlist name
				// and the end of the fade.
				Engine.RunUntil(() => music.PlaylistName == "CaveDrone" && !handler.IsFading, 5, "the drone music");
				Assert.Equal("CaveDrone_Running", MasterAudioHost.CurrentSong(music));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void AmbienceFollowsTheFirstZoneEntered()
		{
			using (MenusRig.StartSession(() => Zones<AmbienceZoneTrigger>("ambienceZone", AmbienceHandler.AmbienceZone.SouthCave, AmbienceHandler.AmbienceZone.NorthCave)))
			{
				PlaylistController ambience = PlaylistControllers.AmbienceController;
				global::Player player = global::Player.Instance;
				Assert.Equal("ambience_silence", MasterAudioHost.CurrentSong(ambience));

				NpcRig.Walk(player, new Vector3(10, 0, 0));
				// Ambience changes within 0.1 s, with no fade to wait for.
				Engine.Run(0.1f);
				Assert.Equal("ambience_southCave", MasterAudioHost.CurrentSong(ambience));
				NpcRig.Walk(player, new Vector3(5, 0, 0));
				Engine.Run(0.1f);
				// On the shared edge the zone entered first keeps the ambience.
				Assert.Equal("ambience_southCave", MasterAudioHost.CurrentSong(ambience));
				NpcRig.Walk(player, new Vector3(5, 0, 0));
				Engine.Run(0.1f);
				Assert.Equal("ambience_northCave", MasterAudioHost.CurrentSong(ambience));
			}
		}
	}
}
