using System;
using System.Collections;
using System.Reflection;
using Builder.AssetBundles;
using Quests;

namespace Game.Tests
{
	/// <summary>
	/// What the game keeps in static fields for the rest of the process (it boots once a process)
	/// and the engine's reset can't reach. <see cref="Engine.Fresh"/> forgets it, so that each test
	/// starts from the same state whatever ran before it.
	/// </summary>
	public static class GameStatics
	{
		/// <summary>
		/// Forgets the registered services, the input sets (made again on their next use), the
		/// quests' set-up promise, the tutorial's parts (whose state a level load reads), the screen
		/// fade's overlay (torn down with the engine), the zone-sound map, the first-language flags
		/// and language listeners, the asset bundle manager's manifest and bundles, that a session is
		/// going on, and each singleton's note that the application began to quit (after which it
		/// answers no instance, which a later boot trips on).
		/// </summary>
		public static void Forget()
		{
			ServiceLocator.Reset();
			ActionSets.init = false;
			Set(typeof(QuestManager), "initPromise", null);
			Set(typeof(Tutorial), "objectives", null);
			Set(typeof(ScreenFade), "defaultFade", null);
			Set(typeof(MasterAudioExtensions), "internalMappedSounds", null);
			Set(typeof(LocalizationUtility), "<HasLoadedInitialLanguage>k__BackingField", false);
			Set(typeof(LocalizationUtility), "hasSubscribed", false);
			Set(typeof(LocalizationUtility), "OnLanguageChanged", null);
			Set(typeof(AssetBundleManager), "assetBundleManifest", null);
			foreach (string dictionary in new[] { "loadedAssetBundles", "pendingLoads", "pendingUnloads", "dependencies" })
			{
				((IDictionary)Static(typeof(AssetBundleManager), dictionary).GetValue(null)).Clear();
			}

			// The global type Game, hidden by the test's namespace.
			Assembly game = typeof(ScreenFade).Assembly;
			Set(game.GetType("Game"), "isInSession", false);
			foreach (Type type in game.GetTypes())
			{
				Type baseType = type.BaseType;
				if (baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(Singleton<>))
				{
					Set(baseType, "quitting", false);
				}
			}
		}

		private static void Set(Type type, string name, object value)
		{
			Static(type, name).SetValue(null, value);
		}

		private static FieldInfo Static(Type type, string name)
		{
			return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		}
	}
}
