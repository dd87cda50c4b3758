// Stand-in for Master Audio (DarkTonic): one song of a playlist.
using System;

namespace DarkTonic.MasterAudio
{
	/// <summary>
	/// One song of a <see cref="MasterAudio.Playlist"/>, known by its name.
	/// </summary>
	[Serializable]
	public class MusicSetting
	{
		public string songName = string.Empty;
	}
}
