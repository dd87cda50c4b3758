// Part of the engine stand-in (UnityEngine): AudioListener, the ears of the scene, with the global
// pause.
namespace UnityEngine
{
	/// <summary>
	/// The component that hears the scene; its static is the global pause (a paused listener holds
	/// every source's playback where it is).
	/// </summary>
	public sealed class AudioListener : Behaviour
	{
		private static bool globalPause;

		/// <summary>While true, no source advances.</summary>
		public static bool pause
		{
			get { return globalPause; }
			set
			{
				if (globalPause == value)
				{
					return;
				}

				AudioSource.SyncAll();
				globalPause = value;
			}
		}

		internal static void Reset()
		{
			globalPause = false;
		}
	}
}
