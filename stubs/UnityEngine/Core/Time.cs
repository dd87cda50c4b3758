// Part of the engine stand-in (UnityEngine): game time, driven by the stand-in player loop (never
// by the wall clock, so runs repeat exactly).
namespace UnityEngine
{
	/// <summary>
	/// Scaled and unscaled time of the stand-in player loop.
	/// </summary>
	public static class Time
	{
		private static float scaledDelta;
		private static float unscaledDelta;
		private static float smoothDelta;
		private static float levelLoadTime;

		public static float time { get; private set; }

		public static float unscaledTime { get; private set; }

		public static float realtimeSinceStartup { get; private set; }

		public static float fixedTime { get; internal set; }

		public static int frameCount { get; private set; }

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float maximumDeltaTime { get; set; } = 0.3333333f;

		public static bool inFixedTimeStep { get; internal set; }

		public static float deltaTime
		{
			get { return inFixedTimeStep ? fixedDeltaTime : scaledDelta; }
		}

		public static float unscaledDeltaTime
		{
			get { return unscaledDelta; }
		}

		public static float smoothDeltaTime
		{
			get { return smoothDelta; }
		}

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadTime; }
		}

		internal static void BeginFrame(float delta)
		{
			frameCount++;
			unscaledDelta = delta;
			scaledDelta = Mathf.Min(delta, maximumDeltaTime) * timeScale;
			smoothDelta = frameCount == 1 ? scaledDelta : Mathf.Lerp(smoothDelta, scaledDelta, 0.2f);
			time += scaledDelta;
			unscaledTime += delta;
			// Advances only by the delta the loop passes in, unlike Unity, where it reads the real
			// clock.
			realtimeSinceStartup += delta;
		}

		internal static void LevelLoaded()
		{
			levelLoadTime = time;
		}

		internal static void Reset()
		{
			time = 0f;
			unscaledTime = 0f;
			realtimeSinceStartup = 0f;
			fixedTime = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			scaledDelta = 0f;
			unscaledDelta = 0f;
			smoothDelta = 0f;
			levelLoadTime = 0f;
			inFixedTimeStep = false;
		}
	}
}
