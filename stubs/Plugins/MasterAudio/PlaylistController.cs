// Stand-in for Master Audio (DarkTonic): a playlist player. Plain: it keeps the playlist, the song and
// the volume that were set, and plays nothing.
using System;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	/// <summary>
	/// Plays one of the playlists the host registered (<see cref="MasterAudioHost.RegisterPlaylist"/>).
	/// Changing playlist or song takes effect at once: it never cross-fades.
	/// </summary>
	public class PlaylistController : MonoBehaviour
	{
		/// <summary>This controller's own volume (0..1), applied by <see cref="UpdateMasterVolume"/>.</summary>
		public float _playlistVolume = 1f;

		[NonSerialized] private MasterAudio.Playlist currentPlaylist;
		[NonSerialized] internal string currentSong;

		/// <summary>The playlist being played, or null before one is chosen.</summary>
		public MasterAudio.Playlist CurrentPlaylist
		{
			get { return currentPlaylist; }
		}

		/// <summary>The name of the playlist being played (empty when none).</summary>
		public string PlaylistName
		{
			get { return currentPlaylist == null ? string.Empty : currentPlaylist.playlistName; }
		}

		/// <summary>True while two songs cross-fade; this stand-in switches at once, so never.</summary>
		public bool IsCrossFading
		{
			get { return false; }
		}

		/// <summary>
		/// Switches to the named playlist and starts its first song (with no shuffle, the song it would
		/// start with either way). An unknown name is reported and changes nothing.
		/// </summary>
		public void ChangePlaylist(string playlistName, bool playFirstClip = true)
		{
			MasterAudio.Playlist playlist;
			if (playlistName == null || !MasterAudio.playlists.TryGetValue(playlistName, out playlist))
			{
				Debug.LogError("PlaylistController: no playlist named '" + playlistName + "' could be found.");
				return;
			}

			currentPlaylist = playlist;
			currentSong = playlist.MusicSettings.Count > 0 ? playlist.MusicSettings[0].songName : null;
		}

		/// <summary>Plays the named song of the current playlist; false if it has no such song.</summary>
		public bool TriggerPlaylistClip(string clipName)
		{
			if (currentPlaylist != null)
			{
				foreach (MusicSetting song in currentPlaylist.MusicSettings)
				{
					if (song != null && song.songName == clipName)
					{
						currentSong = clipName;
						return true;
					}
				}
			}

			Debug.LogWarning("PlaylistController: the current playlist '" + PlaylistName + "' has no song named '" + clipName + "'.");
			return false;
		}

		/// <summary>Applies <see cref="_playlistVolume"/> and the master playlist volume (nothing plays here).</summary>
		public void UpdateMasterVolume()
		{
		}
	}
}
