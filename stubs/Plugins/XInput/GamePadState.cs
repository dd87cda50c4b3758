// Stand-in for XInputDotNet: the state of a game pad as the native XInput call reports it.
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
	/// <summary>
	/// A game pad's state, made from the raw state the native call fills in (nothing reads it, so none
	/// of it is kept).
	/// </summary>
	public struct GamePadState
	{
		/// <summary>The native XInput state (XINPUT_STATE): a packet number and the pad's controls.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RawState
		{
			public uint dwPacketNumber;
			public GamePad Gamepad;

			/// <summary>The native pad controls (XINPUT_GAMEPAD).</summary>
			[StructLayout(LayoutKind.Sequential)]
			public struct GamePad
			{
				public ushort wButtons;
				public byte bLeftTrigger;
				public byte bRightTrigger;
				public short sThumbLX;
				public short sThumbLY;
				public short sThumbRX;
				public short sThumbRY;
			}
		}

		public GamePadState(bool isConnected, RawState rawState)
		{
		}
	}
}
