using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Galaxy.Api;
using InControl;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// The engine's part of running the game: a fresh engine, and what the built game would hold
	/// registered under the names the code loads.
	/// </summary>
	public static class HostGame
	{
		/// <summary>The first scene of the build (it holds PreloadLoader).</summary>
		public const string FirstScene = "boot";

		/// <summary>A fresh engine and plug-ins, with nothing registered.</summary>
		public static void ResetAll()
		{
			EngineHost.Reset();
			MasterAudioHost.Reset();
			InControlHost.Reset();
			SmartLocalizationHost.Reset();
			GalaxyHost.Reset();
		}

		/// <summary>
		/// The scenes Teleporter loads through the "scenes" bundle (by the bundle's path for the
		/// name), with their builders, in build order.
		/// </summary>
		public static readonly List<KeyValuePair<string, Action<Scene>>> BundledScenes = new List<KeyValuePair<string, Action<Scene>>>
		{
			Scene(SplashScreenScene.Name, SplashScreenScene.Build),
			Scene(MainMenuScene.Name, MainMenuScene.Build),
			Scene(LoadingScreenScene.Name, LoadingScreenScene.Build),
			Scene(GameBootstrapScene.Name, GameBootstrapScene.Build),
			Scene(IntroCaveScene.Name, IntroCaveScene.Build),
			Scene(OverworldScene.Name, OverworldScene.Build),
			Scene(CleanupScene.Name, CleanupScene.Build),
			Scene(CreditsScene.Name, CreditsScene.Build),
		};

		/// <summary>Registers every scene and asset the game loads.</summary>
		public static void Register()
		{
			// Assets first: the scenes' objects refer to them.
			AudioContent.Register();
			UiContent.Register();
			QuestContent.Register();
			PoolContent.Register();
			DialogueContent.Register();
			LanguageContent.Register();
			TeleporterContent.Register();
			PromptContent.Register();

			// The build's own scenes (loaded by name), then those of the "scenes" bundle.
			EngineHost.RegisterScene(BootScene.Name, BootScene.Build);
			EngineHost.RegisterScene(PreloadScene.Name, PreloadScene.Build);
			List<string> bundled = new List<string>();
			foreach (KeyValuePair<string, Action<Scene>> scene in BundledScenes)
			{
				EngineHost.RegisterScene(scene.Key, scene.Value);
				bundled.Add(scene.Key);
			}

			Bundles.Register(bundled);
		}

		private static KeyValuePair<string, Action<Scene>> Scene(string name, Action<Scene> build)
		{
			return new KeyValuePair<string, Action<Scene>>(name, build);
		}
	}
}
