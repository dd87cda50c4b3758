// Part of the engine stand-in (UnityEngine.SceneManagement): loading and unloading scenes. A
// scene's content comes from what the host registered under its name (see EngineHost).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scene loading, as the engine does it: a load completes at the end of the frame.
	/// </summary>
	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static event UnityAction<Scene> sceneUnloaded;

		public static event UnityAction<Scene, Scene> activeSceneChanged;

		public static int sceneCount
		{
			get { return SceneRegistry.Loaded.Count; }
		}

		public static Scene GetActiveScene()
		{
			SceneData active = SceneRegistry.Active;
			return active == null ? default(Scene) : active.Handle;
		}

		public static bool SetActiveScene(Scene scene)
		{
			SceneData data = scene.Data;
			if (data == null || !data.isLoaded || data == SceneRegistry.DontDestroyOnLoadScene)
			{
				return false;
			}

			Scene previous = GetActiveScene();
			SceneRegistry.Active = data;
			if (activeSceneChanged != null && previous != scene)
			{
				activeSceneChanged(previous, scene);
			}

			return true;
		}

		public static Scene GetSceneAt(int index)
		{
			return SceneRegistry.Loaded[index].Handle;
		}

		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData data in SceneRegistry.Loaded)
			{
				if (data.name == name || data.path == name)
				{
					return data.Handle;
				}
			}

			return default(Scene);
		}

		public static Scene CreateScene(string sceneName)
		{
			return SceneRegistry.Create(sceneName, sceneName).Handle;
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			SceneRegistry.Request(sceneName, mode, false);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return SceneRegistry.Request(sceneName, mode, true);
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			return SceneRegistry.RequestUnload(scene.Data);
		}

		public static void MergeScenes(Scene sourceScene, Scene destinationScene)
		{
			SceneData source = sourceScene.Data;
			SceneData destination = destinationScene.Data;
			if (source == null || destination == null || source == destination)
			{
				return;
			}

			foreach (GameObject go in source.roots.ToArray())
			{
				go.MoveToScene(destination);
			}

			SceneRegistry.Unload(source, false);
		}

		internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
		{
			if (sceneLoaded != null)
			{
				sceneLoaded(scene, mode);
			}
		}

		internal static void RaiseUnloaded(Scene scene)
		{
			if (sceneUnloaded != null)
			{
				sceneUnloaded(scene);
			}
		}

		internal static void ClearCallbacks()
		{
			sceneLoaded = null;
			sceneUnloaded = null;
			activeSceneChanged = null;
		}
	}
}
