// Stand-in for XInputDotNet: the native XInput calls. No native library is called here: there is no
// pad, so every pad answers "not connected".
using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
	/// <summary>
	/// The native XInput calls, answering as XInput does when no pad is plugged in.
	/// </summary>
	public static class Imports
	{
		/// <summary>The error code XInput answers for a pad that is not connected.</summary>
		private const uint ErrorDeviceNotConnected = 1167;

		/// <summary>Fills <paramref name="pState"/> (a RawState) with zeros and answers "not connected".</summary>
		public static uint XInputGamePadGetState(uint playerIndex, IntPtr pState)
		{
			int size = Marshal.SizeOf(typeof(GamePadState.RawState));
			for (int i = 0; i < size; i++)
			{
				Marshal.WriteByte(pState, i, 0);
			}

			return ErrorDeviceNotConnected;
		}

		/// <summary>Sets a pad's vibration; with no pad, nothing happens.</summary>
		public static void XInputGamePadSetState(uint playerIndex, float leftMotor, float rightMotor)
		{
		}
	}
}
