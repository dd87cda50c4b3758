// Part of the engine stand-in (UnityEngine): QualitySettings — the quality level and its settings (kept).
using System;

namespace UnityEngine
{
	/// <summary>
	/// The graphics quality: the current level of the project's levels and the settings the game changes.
	/// </summary>
	public sealed class QualitySettings
	{
		private static readonly string[] levelNames = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		private static int level;
		private static int vSync;
		private static float shadowRange;

		static QualitySettings()
		{
			Reset();
		}

		private QualitySettings()
		{
		}

		/// <summary>Back to the project's default level (the highest).</summary>
		internal static void Reset()
		{
			level = levelNames.Length - 1;
			vSync = 1;
			shadowRange = 150f;
		}

		/// <summary>Frames per screen refresh to wait for (0: don't wait).</summary>
		public static int vSyncCount
		{
			get { return vSync; }
			set { vSync = Mathf.Clamp(value, 0, 4); }
		}

		public static float shadowDistance
		{
			get { return shadowRange; }
			set { shadowRange = Math.Max(0f, value); }
		}

		public static void SetQualityLevel(int index)
		{
			SetQualityLevel(index, true);
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = Mathf.Clamp(index, 0, levelNames.Length - 1);
		}
	}
}
