// Stand-in for the Galaxy SDK: THE HOST'S CONTROLS. The members only the host (host/) and tests
// touch: where the storage files go, the signed-in user's ID and a reset. The game's own code never
// uses these.
using System;
using System.IO;

namespace Galaxy.Api
{
	/// <summary>
	/// The host's side of the Galaxy stand-in.
	/// </summary>
	public static class GalaxyHost
	{
		private static string storageFolder;

		/// <summary>
		/// The folder that holds the storage's files; by default
		/// <c>&lt;XDG_DATA_HOME or ~/.local/share&gt;/GalaxyStorage/</c>. Null goes back to the default.
		/// </summary>
		public static string StorageFolder
		{
			get { return storageFolder ?? DefaultStorageFolder(); }
			set { storageFolder = value; }
		}

		/// <summary>The ID the signed-in user gets; by default one derived from the OS user name.</summary>
		public static ulong UserId { get; set; } = IdOf(Environment.UserName);

		/// <summary>Back to a fresh SDK: not started, no listeners or pending answers, no achievements, default settings.</summary>
		public static void Reset()
		{
			GalaxyState.Reset();
			storageFolder = null;
			UserId = IdOf(Environment.UserName);
		}

		private static string DefaultStorageFolder()
		{
			string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
			if (string.IsNullOrEmpty(dataHome))
			{
				dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
			}

			return Path.Combine(dataHome, "GalaxyStorage");
		}

		/// <summary>A stable non-zero 64-bit ID from a name (FNV-1a).</summary>
		private static ulong IdOf(string name)
		{
			ulong hash = 14695981039346656037UL;
			foreach (char c in name ?? string.Empty)
			{
				hash ^= c;
				hash *= 1099511628211UL;
			}

			return hash | 1UL;
		}
	}
}
