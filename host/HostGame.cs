using DarkTonic.MasterAudio;
using Galaxy.Api;
using InControl;
using SmartLocalization;
using UnityEngine;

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

		/// <summary>Registers every scene and asset the game loads.</summary>
		public static void Register()
		{
		}
	}
}
