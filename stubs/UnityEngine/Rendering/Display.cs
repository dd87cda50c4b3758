// Part of the engine stand-in (UnityEngine): Display — the monitor the game shows on (one, as the host set it).
namespace UnityEngine
{
	/// <summary>
	/// A monitor: its own size (system) and the size the game renders at on it (rendering).
	/// </summary>
	public class Display
	{
		private static readonly Display mainDisplay = new Display();
		private static readonly Display[] all = new[] { mainDisplay };

		private Display()
		{
		}

		/// <summary>The main monitor.</summary>
		public static Display main
		{
			get { return mainDisplay; }
		}

		/// <summary>The monitor's own width in pixels.</summary>
		public int systemWidth
		{
			get { return Screen.Desktop.width; }
		}

		/// <summary>The monitor's own height in pixels.</summary>
		public int systemHeight
		{
			get { return Screen.Desktop.height; }
		}
	}
}
