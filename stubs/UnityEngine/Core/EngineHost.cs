// Part of the engine stand-in (UnityEngine): THE HOST'S CONTROLS. The members that only the host
// (host/) and tests call: reset the engine, register what the built game would hold (scenes,
// Resources, asset bundles, prefabs), run frames, press keys, move the mouse, type text. The game's
// own code never calls these.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine stand-in.
	/// </summary>
	public static class EngineHost
	{
		/// <summary>Seconds of one frame of <see cref="Step"/>.</summary>
		public static float FrameTime = 0.02f;

		public static string CompanyName = "DefaultCompany";

		public static string ProductName = "Game";

		/// <summary>The built game's data folder (Application.dataPath).</summary>
		public static string DataPath = Path.Combine(AppContext.BaseDirectory, "Game_Data");

		/// <summary>Where the engine's log is written, besides Application.logMessageReceived.</summary>
		public static TextWriter LogWriter;

		/// <summary>Set once the game calls Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>The files the game asked the engine to capture the screen into.</summary>
		public static readonly List<string> Screenshots = new List<string>();

		/// <summary>Exceptions the engine caught and logged (from messages, coroutines, events).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static int MainThreadId = Thread.CurrentThread.ManagedThreadId;

		/// <summary>Tears down every scene and object and forgets what was registered: a fresh engine.</summary>
		public static void Reset()
		{
			MainThreadId = Thread.CurrentThread.ManagedThreadId;
			SceneRegistry.Reset();
			foreach (ScriptableObject so in Registry.scriptables.ToArray())
			{
				so.destroyed = true;
			}

			Registry.scriptables.Clear();
			Activation.Reset();
			PlayerLoop.Reset();
			Input.Reset();
			UIState.Reset();
			PlayerPrefs.DeleteAll();
			Resources.assets.Clear();
			AssetBundle.registered.Clear();
			Screenshots.Clear();
			Exceptions.Clear();
			QuitRequested = false;
			Application.ClearCallbacks();
			Application.isFocused = true;
			SceneManager.ClearCallbacks();
			Time.Reset();
			AudioSource.Reset();
			AudioListener.Reset();
			AnimatorLoop.Reset();
			Camera.Reset();
			Screen.Reset();
			Cursor.Reset();
			RenderTexture.Reset();
			RenderSettings.Reset();
			QualitySettings.Reset();
			Gizmos.Reset();
			PhysicsWorld.Reset();
			UnityEngine.AI.NavMeshAgent.ResetAgents();
		}

		// ----- What the built game would hold -----

		/// <summary>Registers a scene: <paramref name="build"/> makes its objects when it loads.</summary>
		public static void RegisterScene(string name, Action<Scene> build)
		{
			SceneRegistry.Register(name, build);
		}

		public static void RegisterResource(string path, Object asset)
		{
			Resources.assets[path] = asset;
		}

		/// <summary>Registers an asset bundle under its file name, with its assets and scene paths.</summary>
		public static AssetBundle RegisterAssetBundle(string fileName, Dictionary<string, Object> assets, params string[] scenePaths)
		{
			AssetBundle bundle = new AssetBundle(fileName, assets ?? new Dictionary<string, Object>(), scenePaths);
			AssetBundle.registered[fileName] = bundle;
			return bundle;
		}

		/// <summary>A manifest of bundles (bundle name → the bundles it depends on).</summary>
		public static AssetBundleManifest CreateManifest(Dictionary<string, string[]> dependencies)
		{
			return new AssetBundleManifest(dependencies);
		}

		/// <summary>A game object that is an asset (a prefab): in no scene, never awake.</summary>
		public static GameObject CreatePrefab(string name)
		{
			return GameObject.CreateAsset(name);
		}

		/// <summary>
		/// Runs <paramref name="build"/> the way a scene's objects are made: Awake and OnEnable come
		/// after it, once every object and serialized value is in place.
		/// </summary>
		public static void Build(Action build)
		{
			SceneRegistry.Build(build);
		}

		/// <summary>Loads the first scene, as the player does when it starts.</summary>
		public static void StartGame(string firstScene)
		{
			MainThreadId = Thread.CurrentThread.ManagedThreadId;
			SceneManager.LoadScene(firstScene);
			SceneRegistry.ProcessLoads();
		}

		// ----- Audio and animation assets -----

		/// <summary>A sound asset of <paramref name="length"/> seconds.</summary>
		public static AudioClip CreateAudioClip(string name, float length)
		{
			return new AudioClip(name, length);
		}

		/// <summary>
		/// A mixer asset with its snapshots (the first is current), its groups given by path from the
		/// master group ("Master", "Master/Music") and its exposed parameters with their values.
		/// </summary>
		public static AudioMixer CreateAudioMixer(string name, IEnumerable<string> snapshots, IEnumerable<string> groups, IDictionary<string, float> parameters)
		{
			AudioMixer mixer = new AudioMixer();
			mixer.name = name;
			mixer.Setup(snapshots, groups, parameters);
			return mixer;
		}

		/// <summary>The snapshot the mixer was last transitioned to (its first one until then).</summary>
		public static AudioMixerSnapshot GetCurrentSnapshot(AudioMixer mixer)
		{
			return mixer.CurrentSnapshot;
		}

		/// <summary>An animator controller asset with no layers yet (an animator given it has one empty base layer).</summary>
		public static RuntimeAnimatorController CreateAnimatorController(string name)
		{
			RuntimeAnimatorController controller = new RuntimeAnimatorController();
			controller.name = name;
			return controller;
		}

		/// <summary>
		/// Adds a state to a controller's layer (layers up to it are made, named "Base Layer",
		/// "Layer 1" …); a layer's first state is its default.
		/// </summary>
		public static void AddAnimatorState(RuntimeAnimatorController controller, int layer, string stateName, float length)
		{
			AnimatorControllerLayer data = controller.Layer(layer);
			data.states.Add(new AnimatorControllerState(data.name, stateName, length));
		}

		/// <summary>Adds a transition to a controller's layer: the trigger, once set, sends the layer from any state to the state.</summary>
		public static void AddAnimatorTransition(RuntimeAnimatorController controller, int layer, string triggerName, string stateName)
		{
			AnimatorControllerLayer data = controller.Layer(layer);
			data.transitions[Animator.StringToHash(triggerName)] = data.Find(stateName);
		}

		/// <summary>Attaches a behaviour to a controller's state, or to the layer's state machine when <paramref name="stateName"/> is null.</summary>
		public static void AddStateMachineBehaviour(RuntimeAnimatorController controller, int layer, string stateName, StateMachineBehaviour behaviour)
		{
			AnimatorControllerLayer data = controller.Layer(layer);
			if (stateName == null)
			{
				data.behaviours.Add(behaviour);
				return;
			}

			AnimatorControllerState state = data.Find(stateName);
			if (state == null)
			{
				throw new ArgumentException("No state '" + stateName + "' on layer " + layer + " of " + controller.name);
			}

			state.behaviours.Add(behaviour);
		}

		// ----- Running -----

		/// <summary>Runs frames of <see cref="FrameTime"/> seconds each.</summary>
		public static void Step(int frames = 1)
		{
			MainThreadId = Thread.CurrentThread.ManagedThreadId;
			for (int i = 0; i < frames; i++)
			{
				PlayerLoop.Frame(FrameTime);
			}
		}

		/// <summary>Runs frames until <paramref name="seconds"/> of unscaled time have passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.unscaledTime + seconds;
			while (Time.unscaledTime < end - 1e-5f && !QuitRequested)
			{
				Step();
			}
		}

		/// <summary>Runs frames until <paramref name="condition"/> holds; false if it didn't within the time.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			float end = Time.unscaledTime + maxSeconds;
			while (!condition())
			{
				if (Time.unscaledTime >= end || QuitRequested)
				{
					return condition();
				}

				Step();
			}

			return true;
		}

		// ----- Input -----

		/// <summary>Presses a key for the next frame, released the frame after.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.Press(key);
		}

		/// <summary>Types <paramref name="text"/> on the next frame (Input.inputString), as the keyboard would.</summary>
		public static void TypeText(string text)
		{
			Input.Type(text);
		}

		/// <summary>
		/// Moves the mouse by <paramref name="delta"/> pixels on the next frame: Input.mousePosition
		/// moves, the axes "Mouse X" and "Mouse Y" read the move that frame.
		/// </summary>
		public static void MoveMouse(Vector2 delta)
		{
			Input.MoveMouse(delta);
		}

		public static void HoldKey(KeyCode key)
		{
			Input.Hold(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.Release(key);
		}

		/// <summary>The game window gains or loses focus.</summary>
		public static void SetFocus(bool focus)
		{
			Application.isFocused = focus;
			foreach (MonoBehaviour script in PlayerLoop.Scripts)
			{
				if (!script.destroyed && script.awoken)
				{
					Messages.Call(script, "OnApplicationFocus", focus);
				}
			}
		}

		// ----- The engine's side -----

		internal static void RecordException(Exception e)
		{
			lock (Exceptions)
			{
				Exceptions.Add(e);
			}
		}

		internal static void WriteLog(string message, LogType type)
		{
			TextWriter writer = LogWriter;
			if (writer == null)
			{
				return;
			}

			lock (writer)
			{
				writer.WriteLine(type == LogType.Log ? message : type + ": " + message);
			}
		}
	}
}
