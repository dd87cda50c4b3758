// Part of the engine stand-in (UnityEngine): QualitySettings — the quality settings the game changes (kept).
using System;

namespace UnityEngine
{
	/// <summary>
	/// The graphics quality: the settings the game changes.
	/// </summary>
	public sealed class QualitySettings
	{
		private static int vSync;
		private static float shadowRange;

		static QualitySettings()
		{
			Reset();
		}

		private QualitySettings()
		{
		}

		/// <summary>Back to the project's defaults.</summary>
		internal static void Reset()
		{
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
	}
}
