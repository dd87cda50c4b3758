// Stand-in for Master Audio (DarkTonic): THE HOST'S CONTROLS. The members that only the host (host/)
// and tests call: register the sound groups and playlists the game's scenes hold, read what was
// played. The game's own code never calls these.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
	/// <summary>
	/// The host's side of the Master Audio stand-in.
	/// </summary>
	public static class MasterAudioHost
	{
		/// <summary>The names of the sounds that played this run, oldest first (the last 1000).</summary>
		public static IList<string> PlayedSounds
		{
			get { return MasterAudio.playedSounds.AsReadOnly(); }
		}

		/// <summary>Registers sound groups by name (as the Master Audio object in the scene holds them).</summary>
		public static void RegisterSoundGroups(params string[] groupNames)
		{
			foreach (string name in groupNames)
			{
				MasterAudio.groupNames.Add(name);
			}
		}

		/// <summary>Registers a playlist and the names of its songs, in order.</summary>
		public static MasterAudio.Playlist RegisterPlaylist(string playlistName, params string[] songNames)
		{
			MasterAudio.Playlist playlist = new MasterAudio.Playlist();
			playlist.playlistName = playlistName;
			foreach (string song in songNames)
			{
				MusicSetting setting = new MusicSetting();
				setting.songName = song;
				playlist.MusicSettings.Add(setting);
			}

			MasterAudio.playlists[playlistName] = playlist;
			return playlist;
		}

		/// <summary>The song a playlist controller plays (null when none).</summary>
		public static string CurrentSong(PlaylistController controller)
		{
			return controller.currentSong;
		}

		/// <summary>Forgets every group, playlist, played sound and volume: call it with EngineHost.Reset.</summary>
		public static void Reset()
		{
			MasterAudio.ResetState();
		}
	}
}
