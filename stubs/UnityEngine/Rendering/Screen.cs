// Part of the engine stand-in (UnityEngine): Screen — the game window's size and mode and the display's
// resolutions (a 1920x1080 display at 60 Hz).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The game window: its size in pixels, full screen or not, and the display modes it can take.
	/// </summary>
	public static class Screen
	{
		private static int windowWidth;
		private static int windowHeight;
		private static bool isFullScreen;
		private static Resolution fullScreenMode;
		private static Resolution desktop;
		private static Resolution[] modes;

		static Screen()
		{
			Reset();
		}

		/// <summary>Back to a 1920x1080 60 Hz display, full screen at its own size, with a few common modes.</summary>
		internal static void Reset()
		{
			SetDisplay(1920, 1080, 60, new[]
			{
				Make(1280, 720, 60),
				Make(1366, 768, 60),
				Make(1600, 900, 60),
				Make(1920, 1080, 60)
			});
		}

		/// <summary>The display: its desktop mode and the modes it offers (smallest first).</summary>
		internal static void SetDisplay(int width, int height, int refreshRate, Resolution[] resolutions)
		{
			desktop = Make(width, height, refreshRate);
			List<Resolution> list = new List<Resolution>(resolutions ?? new Resolution[0]);
			if (list.Count == 0)
			{
				list.Add(desktop);
			}

			list.Sort((a, b) => a.width != b.width ? a.width.CompareTo(b.width) : a.height != b.height ? a.height.CompareTo(b.height) : a.refreshRate.CompareTo(b.refreshRate));
			modes = list.ToArray();
			windowWidth = width;
			windowHeight = height;
			isFullScreen = true;
			fullScreenMode = desktop;
		}

		internal static Resolution Desktop
		{
			get { return desktop; }
		}

		private static Resolution Make(int width, int height, int refreshRate)
		{
			Resolution r = new Resolution();
			r.width = width;
			r.height = height;
			r.refreshRate = refreshRate;
			return r;
		}

		/// <summary>The window's width in pixels.</summary>
		public static int width
		{
			get { return windowWidth; }
		}

		/// <summary>The window's height in pixels.</summary>
		public static int height
		{
			get { return windowHeight; }
		}

		/// <summary>The display's mode: the game's in full screen, the desktop's in a window.</summary>
		public static Resolution currentResolution
		{
			get { return isFullScreen ? fullScreenMode : desktop; }
		}

		/// <summary>The full-screen modes the display offers, smallest first.</summary>
		public static Resolution[] resolutions
		{
			get { return (Resolution[])modes.Clone(); }
		}

		public static bool fullScreen
		{
			get { return isFullScreen; }
			set
			{
				if (value && !isFullScreen)
				{
					fullScreenMode = Make(windowWidth, windowHeight, desktop.refreshRate);
				}

				isFullScreen = value;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			SetResolution(width, height, fullscreen, 0);
		}

		/// <summary>Sets the window's size and mode (a refresh rate of 0 keeps the display's).</summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			windowWidth = width;
			windowHeight = height;
			isFullScreen = fullscreen;
			if (fullscreen)
			{
				fullScreenMode = Make(width, height, preferredRefreshRate > 0 ? preferredRefreshRate : desktop.refreshRate);
			}
		}
	}
}
