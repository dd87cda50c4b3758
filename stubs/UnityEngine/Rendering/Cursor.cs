// Part of the engine stand-in (UnityEngine): Cursor — the mouse cursor's lock and visibility (state only).
namespace UnityEngine
{
	/// <summary>How the cursor is held.</summary>
	public enum CursorLockMode
	{
		None = 0,
		Locked = 1,
		Confined = 2
	}

	/// <summary>
	/// The mouse cursor: whether it is shown and how it is locked.
	/// </summary>
	public static class Cursor
	{
		private static CursorLockMode lockMode;
		private static bool shown = true;

		public static CursorLockMode lockState
		{
			get { return lockMode; }
			set { lockMode = value; }
		}

		public static bool visible
		{
			get { return shown; }
			set { shown = value; }
		}

		internal static void Reset()
		{
			lockMode = CursorLockMode.None;
			shown = true;
		}
	}
}
