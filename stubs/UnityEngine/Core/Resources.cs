// Part of the engine stand-in (UnityEngine): assets — Resources and asset bundles serve what the host
// or a test registered (see EngineHost); the stand-in holds no game data itself.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Assets under a Resources folder of the built game, by path.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && asset != null)
			{
				if (systemTypeInstance.IsInstanceOfType(asset))
				{
					return asset;
				}

				GameObject go = asset as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
				{
					return go.GetComponent(systemTypeInstance);
				}
			}

			return null;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return LoadAsync(path, typeof(T));
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest request = new ResourceRequest(Load(path, type));
			request.Complete();
			return request;
		}

		/// <summary>
		/// Unloads nothing and completes at once, unlike Unity, which frees assets that nothing
		/// references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}

	/// <summary>An asynchronous Resources load.</summary>
	public class ResourceRequest : AsyncOperation
	{
		private readonly Object loaded;

		internal ResourceRequest(Object loaded)
		{
			this.loaded = loaded;
		}

		public Object asset
		{
			get { return loaded; }
		}
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		private readonly string content;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			content = text ?? "";
		}

		public string text
		{
			get { return content; }
		}

		public override string ToString()
		{
			return content;
		}
	}

	/// <summary>
	/// A bundle of assets and scenes; opened by file name from what the host registered.
	/// </summary>
	public class AssetBundle : Object
	{
		internal static readonly Dictionary<string, AssetBundle> registered = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, Object> content;
		private readonly string[] scenePaths;
		private bool loaded;

		internal AssetBundle(string name, Dictionary<string, Object> content, string[] scenePaths)
		{
			this.name = name;
			this.content = new Dictionary<string, Object>(content, StringComparer.OrdinalIgnoreCase);
			this.scenePaths = scenePaths;
		}

		public static AssetBundle LoadFromFile(string path)
		{
			AssetBundle bundle;
			string file = Path.GetFileName(path);
			if (!registered.TryGetValue(file, out bundle) || bundle.destroyed)
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}

			if (bundle.loaded)
			{
				Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}

			bundle.loaded = true;
			return bundle;
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			AssetBundleCreateRequest request = new AssetBundleCreateRequest(LoadFromFile(path));
			request.Complete();
			return request;
		}

		public Object LoadAsset(string name, Type type)
		{
			Object asset;
			if (content.TryGetValue(name, out asset) || content.TryGetValue(Path.GetFileNameWithoutExtension(name), out asset))
			{
				return type.IsInstanceOfType(asset) ? asset : null;
			}

			return null;
		}

		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
		{
			return LoadAssetAsync(name, typeof(T));
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest(LoadAsset(name, type));
			request.Complete();
			return request;
		}

		public string[] GetAllScenePaths()
		{
			return (string[])scenePaths.Clone();
		}

		/// <summary>
		/// Only marks the bundle closed and ignores the flag, unlike Unity, which destroys the
		/// objects loaded from the bundle when it is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			loaded = false;
		}
	}

	/// <summary>An asynchronous bundle open.</summary>
	public class AssetBundleCreateRequest : AsyncOperation
	{
		private readonly AssetBundle bundle;

		internal AssetBundleCreateRequest(AssetBundle bundle)
		{
			this.bundle = bundle;
		}

		public AssetBundle assetBundle
		{
			get { return bundle; }
		}
	}

	/// <summary>An asynchronous load from a bundle.</summary>
	public class AssetBundleRequest : AsyncOperation
	{
		private readonly Object loaded;

		internal AssetBundleRequest(Object loaded)
		{
			this.loaded = loaded;
		}

		public Object asset
		{
			get { return loaded; }
		}
	}

	/// <summary>The manifest of the built bundles: their names, variants and dependencies.</summary>
	public class AssetBundleManifest : Object
	{
		private readonly Dictionary<string, string[]> dependencies;

		internal AssetBundleManifest(Dictionary<string, string[]> dependencies)
		{
			this.dependencies = dependencies;
		}

		public string[] GetAllAssetBundlesWithVariant()
		{
			return new List<string>(dependencies.Keys).FindAll(n => n.Contains(".")).ToArray();
		}

		public string[] GetAllDependencies(string assetBundleName)
		{
			List<string> all = new List<string>();
			Collect(assetBundleName, all);
			return all.ToArray();
		}

		private void Collect(string name, List<string> all)
		{
			string[] direct;
			if (!dependencies.TryGetValue(name, out direct))
			{
				return;
			}

			foreach (string d in direct)
			{
				if (!all.Contains(d))
				{
					all.Add(d);
					Collect(d, all);
				}
			}
		}
	}
}
