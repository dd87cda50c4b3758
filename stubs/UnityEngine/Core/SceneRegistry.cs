// Part of the engine stand-in (UnityEngine): the loaded scenes, the scenes the host registered, and
// the loads in progress.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>A loaded scene's state.</summary>
	internal sealed class SceneData
	{
		internal readonly int handle;
		internal readonly string name;
		internal readonly string path;
		internal int buildIndex = -1;
		internal bool isLoaded;
		internal readonly List<GameObject> roots = new List<GameObject>();

		internal SceneData(int handle, string name, string path)
		{
			this.handle = handle;
			this.name = name;
			this.path = path;
		}

		internal Scene Handle
		{
			get { return new Scene(handle); }
		}
	}

	internal static class SceneRegistry
	{
		private sealed class PendingLoad
		{
			internal string name;
			internal LoadSceneMode mode;
			internal AsyncOperation operation;
			internal bool async;
			internal SceneData unload;
		}

		private static int nextHandle = 1;
		private static readonly Dictionary<int, SceneData> byHandle = new Dictionary<int, SceneData>();
		private static readonly Dictionary<string, Action<Scene>> builders = new Dictionary<string, Action<Scene>>(StringComparer.OrdinalIgnoreCase);
		private static readonly List<string> buildOrder = new List<string>();
		private static readonly List<PendingLoad> queue = new List<PendingLoad>();

		internal static readonly List<SceneData> Loaded = new List<SceneData>();
		internal static SceneData Active;
		internal static SceneData DontDestroyOnLoadScene;
		internal static SceneData overrideScene;
		internal static bool creatingAsset;

		/// <summary>The scene a new game object goes to: the one being built, else the active one.</summary>
		internal static SceneData SceneForNewObjects
		{
			get
			{
				if (creatingAsset)
				{
					return null;
				}

				return overrideScene ?? Active;
			}
		}

		internal static SceneData ByHandle(int handle)
		{
			SceneData data;
			return byHandle.TryGetValue(handle, out data) ? data : null;
		}

		internal static void Reset()
		{
			// Objects made while the scenes are torn down (a script's OnDestroy reaching a singleton that
			// was already gone makes a new one) are torn down as well, as the engine does on exit.
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (SceneData data in new List<SceneData>(Loaded))
				{
					any |= data.roots.Count > 0;
					DestroyRoots(data);
				}

				if (DontDestroyOnLoadScene != null)
				{
					any |= DontDestroyOnLoadScene.roots.Count > 0;
					DestroyRoots(DontDestroyOnLoadScene);
				}

				if (!any)
				{
					break;
				}
			}

			byHandle.Clear();
			builders.Clear();
			buildOrder.Clear();
			queue.Clear();
			Loaded.Clear();
			overrideScene = null;
			creatingAsset = false;
			DontDestroyOnLoadScene = new SceneData(nextHandle++, "DontDestroyOnLoad", "");
			DontDestroyOnLoadScene.isLoaded = true;
			byHandle[DontDestroyOnLoadScene.handle] = DontDestroyOnLoadScene;
			Active = Create("Untitled", "");
		}

		private static void DestroyRoots(SceneData data)
		{
			foreach (GameObject go in data.roots.ToArray())
			{
				try
				{
					go.DestroyNow();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		internal static SceneData Create(string name, string path)
		{
			SceneData data = new SceneData(nextHandle++, name, path);
			data.isLoaded = true;
			data.buildIndex = buildOrder.IndexOf(name);
			byHandle[data.handle] = data;
			Loaded.Add(data);
			return data;
		}

		internal static void Register(string name, Action<Scene> build)
		{
			builders[name] = build;
			if (!buildOrder.Contains(name))
			{
				buildOrder.Add(name);
			}
		}

		private static string Key(string nameOrPath)
		{
			return Path.GetFileNameWithoutExtension(nameOrPath);
		}

		internal static AsyncOperation Request(string sceneName, LoadSceneMode mode, bool async)
		{
			if (!builders.ContainsKey(Key(sceneName)))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}

			PendingLoad load = new PendingLoad { name = sceneName, mode = mode, async = async, operation = new AsyncOperation() };
			queue.Add(load);
			return load.operation;
		}

		internal static AsyncOperation RequestUnload(SceneData data)
		{
			if (data == null || !data.isLoaded || Loaded.Count <= 1)
			{
				Debug.LogError("Unloading the last loaded scene is not supported, or the scene is not valid.");
				return null;
			}

			PendingLoad load = new PendingLoad { unload = data, operation = new AsyncOperation() };
			queue.Add(load);
			return load.operation;
		}

		/// <summary>At the end of each frame: advances the loads and completes what can complete.</summary>
		internal static void ProcessLoads()
		{
			while (queue.Count > 0)
			{
				PendingLoad load = queue[0];
				AsyncOperation op = load.operation;
				if (load.unload == null && load.async)
				{
					if (op.progress < 0.9f)
					{
						op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
						return;
					}

					if (!op.allowSceneActivation)
					{
						return;
					}
				}

				queue.RemoveAt(0);
				if (load.unload != null)
				{
					Unload(load.unload, true);
				}
				else
				{
					Load(load.name, load.mode);
				}

				op.Complete();
			}
		}

		private static void Load(string sceneName, LoadSceneMode mode)
		{
			string key = Key(sceneName);
			if (mode == LoadSceneMode.Single)
			{
				foreach (SceneData old in new List<SceneData>(Loaded))
				{
					Unload(old, true);
				}
			}

			SceneData data = Create(key, sceneName.Contains("/") ? sceneName : "Assets/" + key + ".unity");
			if (mode == LoadSceneMode.Single || Active == null)
			{
				Active = data;
			}

			Activation.BeginDefer();
			SceneData saved = overrideScene;
			overrideScene = data;
			try
			{
				builders[key](data.Handle);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				overrideScene = saved;
				Activation.EndDefer();
			}

			if (mode == LoadSceneMode.Single)
			{
				Time.LevelLoaded();
			}

			SceneManager.RaiseLoaded(data.Handle, mode);
		}

		internal static void Unload(SceneData data, bool raise)
		{
			DestroyRoots(data);
			data.isLoaded = false;
			Loaded.Remove(data);
			byHandle.Remove(data.handle);
			if (Active == data)
			{
				Active = Loaded.Count > 0 ? Loaded[0] : null;
			}

			if (raise)
			{
				SceneManager.RaiseUnloaded(new Scene(data.handle));
			}
		}

		/// <summary>Runs <paramref name="build"/> as a scene's content is made: objects wake after it.</summary>
		internal static void Build(Action build)
		{
			Activation.BeginDefer();
			try
			{
				build();
			}
			finally
			{
				Activation.EndDefer();
			}
		}
	}

	/// <summary>Finds objects in the loaded scenes.</summary>
	internal static class Registry
	{
		internal static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();

		internal static IEnumerable<GameObject> Roots()
		{
			foreach (SceneData data in SceneRegistry.Loaded.ToArray())
			{
				foreach (GameObject go in data.roots.ToArray())
				{
					yield return go;
				}
			}

			if (SceneRegistry.DontDestroyOnLoadScene != null)
			{
				foreach (GameObject go in SceneRegistry.DontDestroyOnLoadScene.roots.ToArray())
				{
					yield return go;
				}
			}
		}

		internal static IEnumerable<GameObject> AllGameObjects(bool includeInactive)
		{
			foreach (GameObject root in Roots())
			{
				foreach (GameObject go in root.Hierarchy(includeInactive))
				{
					yield return go;
				}
			}
		}

		internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				foreach (ScriptableObject so in scriptables.ToArray())
				{
					if (!so.destroyed && type.IsInstanceOfType(so))
					{
						yield return so;
					}
				}

				yield break;
			}

			foreach (GameObject go in AllGameObjects(includeInactive))
			{
				if (type.IsInstanceOfType(go))
				{
					yield return go;
					continue;
				}

				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed && type.IsInstanceOfType(c))
					{
						yield return c;
					}
				}
			}
		}
	}
}
