using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelviDex.SettingStorage;
using WelviDex.Storage;

namespace Game.Tests
{
	/// <summary>
	/// A run of the game from the host's first scene, as a first run: HOME and the XDG folders (where
	/// the game writes its settings, logs and storage) point to an emptied temporary folder. The
	/// folder is the same for the whole test process, because the game keeps the settings file's
	/// path once it has made it; it is removed when the process ends.
	/// </summary>
	public sealed class StartRun : IDisposable
	{
		/// <summary>The run's HOME.</summary>
		public static readonly string Home = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		static StartRun()
		{
			AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
			{
				if (Directory.Exists(Home))
				{
					Directory.Delete(Home, true);
				}
			};
		}

		/// <summary>Registers the host's game, lets <paramref name="change"/> alter it, and starts it.</summary>
		public StartRun(Action change = null)
		{
			if (Directory.Exists(Home))
			{
				Directory.Delete(Home, true);
			}

			UseHome();
			Engine.Fresh(registerGame: true);
			if (change != null)
			{
				change();
			}

			EngineHost.StartGame(HostGame.FirstScene);
		}

		/// <summary>
		/// Without a run: a fresh engine on the run's folders, with the storage and setting services
		/// registered as the boot leaves them (for tests that build a level's objects themselves).
		/// </summary>
		public static void AsBooted()
		{
			UseHome();
			Engine.Fresh();
			IStorage storage = StorageFactory.CreateStorage();
			ServiceLocator.Register<IStorage>(() => storage);
			IGameSettingStorage settings = GameSettingStorageFactory.CreateStorage();
			settings.Initialize();
			ServiceLocator.Register(() => settings);
		}

		/// <summary>XDG_DATA_HOME of the run.</summary>
		public static string DataHome
		{
			get { return Path.Combine(Home, "data"); }
		}

		public static string ActiveScene
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		/// <summary>Points HOME and the XDG folders at the run's folder, making them.</summary>
		private static void UseHome()
		{
			Directory.CreateDirectory(DataHome);
			Directory.CreateDirectory(Path.Combine(Home, "config"));
			Environment.SetEnvironmentVariable("HOME", Home);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
		}

		public void Dispose()
		{
			HostGame.ResetAll();
		}
	}
}
