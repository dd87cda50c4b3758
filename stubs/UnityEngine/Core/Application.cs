// Part of the engine stand-in (UnityEngine): the running application — paths, platform, quitting,
// focus, screenshots (recorded for the host, not drawn) and the log callbacks.
using System;
using System.IO;
using System.Threading;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		PS4 = 25,
		XboxOne = 27
	}

	/// <summary>
	/// The running application.
	/// </summary>
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static event LogCallback logMessageReceivedThreaded;

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isWebPlayer
		{
			get { return false; }
		}

		public static bool isMobilePlatform
		{
			get { return false; }
		}

		public static bool isConsolePlatform
		{
			get { return false; }
		}

		public static RuntimePlatform platform
		{
			// Always LinuxPlayer in this stub; Unity reports the platform it runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static string companyName
		{
			get { return EngineHost.CompanyName; }
		}

		public static string productName
		{
			get { return EngineHost.ProductName; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static bool isFocused { get; internal set; } = true;

		public static string absoluteURL
		{
			get { return ""; }
		}

		public static string dataPath
		{
			get { return EngineHost.DataPath; }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(dataPath, "StreamingAssets"); }
		}

		public static string persistentDataPath
		{
			get
			{
				string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
				if (string.IsNullOrEmpty(config))
				{
					config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
				}

				return Path.Combine(config, "unity3d", companyName, productName);
			}
		}

		public static string temporaryCachePath
		{
			get { return Path.Combine(Path.GetTempPath(), companyName, productName); }
		}

		[Obsolete("Use SceneManager.GetActiveScene")]
		public static string loadedLevelName
		{
			get { return SceneManagement.SceneManager.GetActiveScene().name; }
		}

		public static void Quit()
		{
			// Only sets a flag and sends OnApplicationQuit, once; Unity's Quit also shuts the
			// player down.
			if (EngineHost.QuitRequested)
			{
				return;
			}

			EngineHost.QuitRequested = true;
			foreach (MonoBehaviour script in PlayerLoop.Scripts)
			{
				if (!script.destroyed)
				{
					Messages.Call(script, "OnApplicationQuit");
				}
			}
		}

		/// <summary>The stand-in draws nothing: it records the request for the host.</summary>
		[Obsolete("Use ScreenCapture.CaptureScreenshot")]
		public static void CaptureScreenshot(string filename, int superSize)
		{
			EngineHost.Screenshots.Add(filename);
		}

		internal static void Dispatch(string condition, string stackTrace, LogType type)
		{
			EngineHost.WriteLog(condition, type);
			LogCallback threaded = logMessageReceivedThreaded;
			if (threaded != null)
			{
				threaded(condition, stackTrace, type);
			}

			LogCallback main = logMessageReceived;
			if (main != null && Thread.CurrentThread.ManagedThreadId == EngineHost.MainThreadId)
			{
				main(condition, stackTrace, type);
			}
		}

		internal static void ClearCallbacks()
		{
			logMessageReceived = null;
			logMessageReceivedThreaded = null;
		}
	}
}
