using System;
using System.Collections.Generic;
using Builder.AssetBundles;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Start
{
	public class AssetBundleTests
	{
		/// <summary>
		/// A fresh engine with a bundle file for each of <paramref name="files"/> and the platform's
		/// manifest of <paramref name="dependencies"/>, run until the manager has loaded the manifest.
		/// </summary>
		private static void Initialize(Dictionary<string, string[]> dependencies, params string[] files)
		{
			Engine.Fresh();
			foreach (string file in files)
			{
				EngineHost.RegisterAssetBundle(file, null);
			}

			Dictionary<string, Object> manifest = new Dictionary<string, Object>();
			manifest["AssetBundleManifest"] = EngineHost.CreateManifest(dependencies);
			EngineHost.RegisterAssetBundle(Utility.GetCurrentPlatformName(), manifest);
			bool ready = false;
			AssetBundleManager.Initialize().Done(m => ready = true);
			Engine.RunUntil(() => ready, 1, "the manifest");
		}

		[Fact]
		public void ABundleWhoseDependencyFailsToLoadFails()
		{
			Initialize(new Dictionary<string, string[]> { { "piece", new[] { "lost" } }, { "lost", new string[0] } }, "piece");

			Exception failure = null;
			AssetBundleManager.LoadAssetBundle("piece").Catch(ex => failure = ex);
			Engine.RunUntil(() => failure != null, 1, "the failed load");
			Assert.EndsWith("lost", failure.Message);
		}

		[Fact]
		public void ABundleAskedForTwiceWhileItLoadsLoadsOnceAndASharedDependencyOutlivesItsUnload()
		{
			Initialize(new Dictionary<string, string[]> { { "a", new[] { "c" } }, { "b", new[] { "c" } }, { "c", new string[0] } }, "a", "b", "c");

			List<LoadedAssetBundle> loaded = new List<LoadedAssetBundle>();
			foreach (string bundle in new[] { "a", "a", "b" })
			{
				AssetBundleManager.LoadAssetBundle(bundle).Done(loaded.Add);
			}

			Engine.RunUntil(() => loaded.Count == 3, 1, "the bundles");
			Assert.Same(loaded[0], loaded[1]);

			// With b unloaded, and a once of the two times it was asked for, the shared c stays
			// loaded for a: it is handed out at once.
			AssetBundleManager.UnloadAssetBundle("b");
			AssetBundleManager.UnloadAssetBundle("a");
			LoadedAssetBundle shared = null;
			AssetBundleManager.LoadAssetBundle("c").Done(bundle => shared = bundle);
			Assert.NotNull(shared);
			Assert.Empty(EngineHost.Exceptions);
		}
	}
}
