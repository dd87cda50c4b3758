using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Builder.AssetBundles;
using Host;
using Quests;
using UnityEngine;
using UnityEngine.SceneManagement;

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
		private static readonly string Home = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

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

			Directory.CreateDirectory(DataHome);
			Directory.CreateDirectory(Path.Combine(Home, "config"));
			Environment.SetEnvironmentVariable("HOME", Home);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));

			ForgetBoot();
			Engine.Fresh(registerGame: true);
			if (change != null)
			{
				change();
			}

			EngineHost.StartGame(HostGame.FirstScene);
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

		/// <summary>
		/// Forgets what the game keeps in static fields from an earlier boot in this process and that
		/// a boot does not set again (the game boots once per process): the quests' set-up promise,
		/// the screen fade's objects, the first-language flags and language listeners, and the bundles
		/// the asset bundle manager loaded.
		/// </summary>
		private static void ForgetBoot()
		{
			SetStatic(typeof(QuestManager), "initPromise", null);
			SetStatic(typeof(ScreenFade), "defaultFade", null);
			SetStatic(typeof(LocalizationUtility), "<HasLoadedInitialLanguage>k__BackingField", false);
			SetStatic(typeof(LocalizationUtility), "hasSubscribed", false);
			SetStatic(typeof(LocalizationUtility), "OnLanguageChanged", null);
			SetStatic(typeof(AssetBundleManager), "assetBundleManifest", null);
			foreach (string dictionary in new[] { "loadedAssetBundles", "pendingLoads", "pendingUnloads", "dependencies" })
			{
				((IDictionary)Static(typeof(AssetBundleManager), dictionary).GetValue(null)).Clear();
			}
		}

		private static void SetStatic(Type type, string name, object value)
		{
			Static(type, name).SetValue(null, value);
		}

		private static FieldInfo Static(Type type, string name)
		{
			return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		}

		public void Dispose()
		{
			HostGame.ResetAll();
		}
	}
}
