using System;
using System.IO;

namespace Game.Tests
{
	/// <summary>
	/// A temporary home, data, config and working folder for a test of the game's files; the
	/// previous values come back on dispose.
	/// </summary>
	public sealed class RestFolders : IDisposable
	{
		private static readonly string[] Variables = { "HOME", "XDG_DATA_HOME", "XDG_CONFIG_HOME" };

		private readonly string[] previous = new string[Variables.Length];
		private readonly string previousDirectory;

		public RestFolders()
		{
			Root = Path.Combine(Path.GetTempPath(), "rest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Root);
			for (int i = 0; i < Variables.Length; i++)
			{
				previous[i] = Environment.GetEnvironmentVariable(Variables[i]);
				string folder = i == 0 ? Root : Path.Combine(Root, Variables[i]);
				Directory.CreateDirectory(folder);
				Environment.SetEnvironmentVariable(Variables[i], folder);
			}

			previousDirectory = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Root;
		}

		/// <summary>The home folder, also the working folder (the executable's, for the game).</summary>
		public string Root { get; private set; }

		public void Dispose()
		{
			Environment.CurrentDirectory = previousDirectory;
			for (int i = 0; i < Variables.Length; i++)
			{
				Environment.SetEnvironmentVariable(Variables[i], previous[i]);
			}

			Directory.Delete(Root, true);
		}
	}
}
