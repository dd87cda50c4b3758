using System.Collections.Generic;
using Builder.AssetBundles;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The asset bundles the boot loads (SysInit: the manifest, "scenes", WorldPiece: the overworld
	/// bundles), as the built game holds them under StreamingAssets/AssetBundles/&lt;platform&gt;/.
	/// </summary>
	public static class Bundles
	{
		/// <summary>The bundle of the game's scenes; Teleporter turns a scene name into one of its paths.</summary>
		public const string Scenes = "scenes";

		/// <summary>The overworld's bundles that WorldPiece.LoadAssets opens at boot.</summary>
		public static readonly string[] Overworld =
		{
			"overworld_center", "overworld_eastern", "overworld_global", "overworld_north", "overworld_south", "overworld_western"
		};

		/// <summary>
		/// Registers the platform's manifest bundle (holding the manifest under the name
		/// AssetBundleManager asks for), "scenes" with a path for each of <paramref name="sceneNames"/>,
		/// and the overworld bundles (empty: their assets are level content).
		/// </summary>
		public static void Register(IEnumerable<string> sceneNames)
		{
			Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();
			dependencies[Scenes] = new string[0];
			foreach (string bundle in Overworld)
			{
				dependencies[bundle] = new string[0];
				EngineHost.RegisterAssetBundle(bundle, null);
			}

			List<string> scenePaths = new List<string>();
			foreach (string scene in sceneNames)
			{
				scenePaths.Add("Assets/Scenes/" + scene + ".unity");
			}

			EngineHost.RegisterAssetBundle(Scenes, null, scenePaths.ToArray());

			Dictionary<string, Object> manifest = new Dictionary<string, Object>();
			manifest["AssetBundleManifest"] = EngineHost.CreateManifest(dependencies);
			EngineHost.RegisterAssetBundle(Utility.GetCurrentPlatformName(), manifest);
		}
	}
}
