using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using WelviDex.Promises;
using WelviDex.Logger;

namespace Builder.AssetBundles
{
	public class AssetBundleManager : Singleton<AssetBundleManager>
	{
		private static string baseDownloadingUrl = string.Empty;

		public static string BaseDownloadingURL
		{
			get { return baseDownloadingUrl; }
			set { baseDownloadingUrl = value; }
		}

		/// <summary>
		/// Method grabs the path to the streaming assets directory in a cross platform way.
		/// </summary>
		private static string GetStreamingAssetsPath()
		{
			if (Application.isEditor)
				return Environment.CurrentDirectory.Replace("\\", "/"); // Use the build output folder directly.
			if (Application.isWebPlayer)
				return System.IO.Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";
			else if (Application.isMobilePlatform || Application.isConsolePlatform)
				return Application.streamingAssetsPath;
			else // For standalone player.
				return Application.streamingAssetsPath;
		}

		public static void SetSourceAssetBundleDirectory(string relativePath)
		{
			BaseDownloadingURL = GetStreamingAssetsPath() + relativePath;
		}

		public static void SetSourceAssetBundleURL(string absolutePath)
		{
			BaseDownloadingURL = absolutePath + Utility.GetCurrentPlatformName() + "/";
		}

		private static string[] actingVariants = new string[] { };

		#region Manifest and dependencies

		private const string ASSET_MANIFEST_NAME = "AssetBundleManifest";

		public static IPromise<AssetBundleManifest> Initialize()
		{
			return Initialize(Utility.GetCurrentPlatformName());
		}

		public static IPromise<AssetBundleManifest> Initialize(string manifestAssetBundleName)
		{
			// Creates the host object whose Instance runs the load coroutines; it persists across
			// scene loads.
			GameObject go = new GameObject("__AssetBundleManager", new Type[] { typeof(AssetBundleManager) });
			UnityEngine.Object.DontDestroyOnLoad(go);

			// The manifest bundle is loaded without variant remapping or dependency lookup, since
			// neither is possible before the manifest exists.
			var p = LoadAssetAsync<AssetBundleManifest>(manifestAssetBundleName, ASSET_MANIFEST_NAME, true);
			// The manifest is stored only once it arrives, so other calls made before that see no
			// manifest.
			p.Done((AssetBundleManifest manifest) => assetBundleManifest = manifest);
			return p;
		}

		static AssetBundleManifest assetBundleManifest;

		private static LoadedAssetBundle[] emptyDependencyReturn = new LoadedAssetBundle[0];

		protected static string RemapVariantName(string assetBundleName)
		{
			// Requires Initialize to have completed; assetBundleManifest is dereferenced without a
			// null check.
			string[] bundlesWithVariant = assetBundleManifest.GetAllAssetBundlesWithVariant();

			string[] split = assetBundleName.Split('.');

			int bestFit = int.MaxValue;
			int bestFitIndex = -1;
			for (int i = 0; i < bundlesWithVariant.Length; i++)
			{
				string[] curSplit = bundlesWithVariant[i].Split('.');
				// Bundle names are matched as "name.variant"; only entries with the same base name
				// are candidates.
				if (curSplit[0] != split[0])
					continue;

				// Lower index in actingVariants means higher priority; a variant not listed ranks
				// below every listed one.
				int found = Array.IndexOf(actingVariants, curSplit[1]);
				if (found == -1)
					found = int.MaxValue - 1;

				if (found < bestFit)
				{
					bestFit = found;
					bestFitIndex = i;
				}
			}

			// Only unlisted variants matched, so the first such entry in manifest order was taken.
			if (bestFit == int.MaxValue - 1)
			{
				Debug.LogWarning("Ambigious asset bundle variant chosen because there was no matching active variant: " + bundlesWithVariant[bestFitIndex]);
			}

			if (bestFitIndex != -1)
			{
				return bundlesWithVariant[bestFitIndex];
			}
			else
			{
				// Names with no variant entry in the manifest are returned unchanged.
				return assetBundleName;
			}
		}

		protected static IPromise<IEnumerable<LoadedAssetBundle>> LoadDependencies(string assetBundleName)
		{
			if (assetBundleManifest == null)
			{
				Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
				return Promise<IEnumerable<LoadedAssetBundle>>.Rejected(new Exception());
			}

			// Get dependecies from the AssetBundleManifest object..
			string[] dependencies = assetBundleManifest.GetAllDependencies(assetBundleName);
			if (dependencies.Length == 0)
				return Promise<IEnumerable<LoadedAssetBundle>>.Resolved(emptyDependencyReturn);

			// Dependencies are remapped to the chosen variants before being recorded, so unloading
			// later uses the same names that were loaded.
			for (int i = 0; i < dependencies.Length; i++)
				dependencies[i] = RemapVariantName(dependencies[i]);

			// Record and load all dependencies.
			AssetBundleManager.dependencies.Add(assetBundleName, dependencies);

			List<IPromise<LoadedAssetBundle>> promises = new List<IPromise<LoadedAssetBundle>>();
			for (int i = 0; i < dependencies.Length; i++)
			{
				var p = LoadAssetBundle(dependencies[i]);
				promises.Add(p);
			}

			// Resolves only after every dependency bundle has loaded.
			return Promise<LoadedAssetBundle>.All(promises);
		}

		#endregion

		#region Load and Unload assets

		// Load AssetBundle and its dependencies.
		/// <summary>
		/// Loads the asset from the given asset bundle, loading the bundle first if needed.
		/// </summary>
		/// <param name="assetBundleName">Asset bundle name.</param>
		/// <param name="assetName">Asset name.</param>
		/// <param name="isLoadingManifest">If set to <c>true</c> the bundle name is not remapped to a variant.</param>
		public static IPromise<T> LoadAssetAsync<T>(string assetBundleName, string assetName, bool isLoadingManifest = false) where T : UnityEngine.Object
		{
			// Remap the asset bundle name here so that dependency loading will work correctly.
			if (!isLoadingManifest)
				assetBundleName = RemapVariantName(assetBundleName);

			// Load asset.
			var bundlePromise = LoadAssetBundle(assetBundleName, isLoadingManifest);
			// The asset load starts only after the bundle, and for non-manifest bundles its
			// dependencies, have finished loading.
			return bundlePromise.Then((LoadedAssetBundle bundle) =>
			{
				var promise = new Promise<T>();
				AssetBundleManager.Instance.StartCoroutine(DoLoadAsset<T>(assetName, bundle.Bundle, promise));
				return promise;
			});
		}

		static Dictionary<string, LoadedAssetBundle> loadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
		static Dictionary<string, IPromise<LoadedAssetBundle>> pendingLoads = new Dictionary<string, IPromise<LoadedAssetBundle>>();

		/// <summary>
		/// Downloads the asset bundle and all dependent asset bundles
		/// </summary>
		/// <returns>The asset bundle.</returns>
		/// <param name="assetBundleName">Asset bundle name.</param>
		/// <param name="isLoadingManifest">If set to <c>true</c> then the asset bundle manager will not try to
		/// load the actual manifest itself, but load from streaming assets instead.</param>
		public static IPromise<LoadedAssetBundle> LoadAssetBundle(string assetBundleName, bool isLoadingManifest = false)
		{
			// If bundle already loaded count the new reference and return it.
			if (loadedAssetBundles.ContainsKey(assetBundleName))
			{
				loadedAssetBundles[assetBundleName].ReferenceCount++;
				return Promise<LoadedAssetBundle>.Resolved(loadedAssetBundles[assetBundleName]);
			}

			// If currently loading (or failed) then return that load's promise, counting the new
			// reference once it has loaded.
			if (pendingLoads.ContainsKey(assetBundleName))
				return pendingLoads[assetBundleName].Then(bundle => { bundle.ReferenceCount++; });

			// If this is the manifest that we are loading then just load the bundle.
			if (isLoadingManifest)
			{
				// The manifest path skips LoadDependencies, which would fail because no manifest
				// is set yet.
				var manifestLoad = new Promise<LoadedAssetBundle>();
				pendingLoads.Add(assetBundleName, manifestLoad);
				AssetBundleManager.Instance.StartCoroutine(DoLoadBundle(assetBundleName, manifestLoad));
				return manifestLoad;
			}

			var promise = new Promise<LoadedAssetBundle>();
			pendingLoads.Add(assetBundleName, promise);
			// The bundle itself is loaded only after all its dependencies have resolved.
			LoadDependencies(assetBundleName).Then((deps) =>
			{
				AssetBundleManager.Instance.StartCoroutine(DoLoadBundle(assetBundleName, promise));
			}).Catch(promise.Reject);

			return promise;
		}

		static IEnumerator DoLoadBundle(string assetBundleName, Promise<LoadedAssetBundle> promise)
		{
			// Load asset bundle.
			string url = BaseDownloadingURL + assetBundleName;
			var request = AssetBundle.LoadFromFileAsync(url);
			yield return request;

			// A failed load stays in pendingLoads, so later requests get its rejection.
			if (request.assetBundle == null)
			{
				promise.Reject(new Exception("Failed to load AssetBundle " + url));
				yield break;
			}

			// The bundle is recorded as loaded before the promise resolves, so continuations can
			// already find it by name.
			LoadedAssetBundle loadedBundle = new LoadedAssetBundle(request.assetBundle);
			loadedAssetBundles.Add(assetBundleName, loadedBundle);
			promise.Resolve(loadedBundle);
			pendingLoads.Remove(assetBundleName);
		}

		static IEnumerator DoLoadAsset<T>(string assetName, AssetBundle bundle, Promise<T> promise) where T : UnityEngine.Object
		{
			var request = bundle.LoadAssetAsync<T>(assetName);
			yield return request;

			var asset = request.asset as T;
			promise.Resolve(asset);
		}

		static Dictionary<string, IPromise> pendingUnloads = new Dictionary<string, IPromise>();

		/// <summary>
		/// Unloads the assetbundle and its dependencies.
		/// </summary>
		/// <param name="assetBundleName">Asset bundle name.</param>
		public static void UnloadAssetBundle(string assetBundleName)
		{
			// Dependencies are unloaded first, then the bundle itself; any failure is logged
			// rather than thrown.
			UnloadDependencies(assetBundleName).Then(() => UnloadAssetBundleInternal(assetBundleName)).Catch(WelviDex.Logger.Logger.LogException);
		}

		private static IPromise UnloadDependencies(string assetBundleName)
		{
			string[] dependencies;
			// A bundle with no recorded dependencies, or one that stays loaded for another reference,
			// resolves immediately.
			if (!AssetBundleManager.dependencies.TryGetValue(assetBundleName, out dependencies) || (loadedAssetBundles.ContainsKey(assetBundleName) && loadedAssetBundles[assetBundleName].ReferenceCount > 1))
				return Promise.Resolved();

			var depPromises = new IPromise[dependencies.Length];
			for (int i = 0; i < dependencies.Length; i++)
			{
				string dependency = dependencies[i];
				depPromises[i] = UnloadAssetBundleInternal(dependency);
			}

			// The dependency record is dropped only after every dependency unload has finished.
			return Promise.All(depPromises).Then(() => AssetBundleManager.dependencies.Remove(assetBundleName));
		}

		/// <summary>
		/// Unloads the assetbundle. Should probably not call these directly.
		/// Only call UnloadAssetBundle, UnloadDependencies will call this for you.
		/// </summary>
		/// <param name="assetBundleName">The name of the bundle to unload</param>
		private static IPromise UnloadAssetBundleInternal(string assetBundleName)
		{
			// Repeated unload requests for a bundle still in progress share the same promise.
			if (pendingUnloads.ContainsKey(assetBundleName))
				return pendingUnloads[assetBundleName];

			Promise unloadPromise = new Promise();

			var bundlePromise = GetLoadedAssetBundle(assetBundleName);
			// Only a still-pending lookup is tracked as a pending unload; a resolved one completes
			// synchronously below.
			if (bundlePromise.CurState == PromiseState.Pending)
				pendingUnloads.Add(assetBundleName, unloadPromise);

			bundlePromise.Then((LoadedAssetBundle bundle) =>
			{
				// A bundle that is not loaded resolves as null; the unload then just completes. A
				// loaded one is unloaded once its last reference is released.
				if (bundle != null && --bundle.ReferenceCount == 0)
					UnloadBundle(bundle);

				unloadPromise.Resolve();
			});

			return unloadPromise;
		}

		private static void UnloadBundle(LoadedAssetBundle bundle)
		{
			// The dictionary entry is removed by the bundle's own name, which must match the key
			// it was loaded under.
			string assetBundleName = bundle.Bundle.name;
			// Passing true also destroys objects already loaded from the bundle.
			bundle.Bundle.Unload(true);
			loadedAssetBundles.Remove(assetBundleName);

			if (pendingUnloads.ContainsKey(assetBundleName))
				pendingUnloads.Remove(assetBundleName);

			// Frees assets left unreferenced after the bundle unload.
			Resources.UnloadUnusedAssets();
		}

		private static Promise<LoadedAssetBundle> GetLoadedAssetBundle(string assetBundleName)
		{
			// Always returns an already resolved promise, holding the bundle or null if it is not
			// loaded.
			Promise<LoadedAssetBundle> methodFinished = new Promise<LoadedAssetBundle>();
			LoadedAssetBundle bundle;
			loadedAssetBundles.TryGetValue(assetBundleName, out bundle);
			if (bundle == null)
			{
				methodFinished.Resolve(null);
			}
			else
			{
				methodFinished.Resolve(bundle);
			}

			return methodFinished;
		}
		#endregion

		/// <summary>
		/// Keeps track of which assets are dependent on what, so 
		/// they can be properly unloaded if all references to them 
		/// go away.
		/// </summary>
		static Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();
	}
}
