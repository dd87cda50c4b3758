/*
 * Wraps the native XInput calls that read a controller's state and set its motor speeds.
 */
using System.Runtime.InteropServices;
using XInputDotNetPure;

namespace XInputDotNetPure
{
    public class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            // The native call fills an unmanaged buffer, which is copied into a managed struct and
            // freed before returning. A zero result is passed to GamePadState as success.
            var pState = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GamePadState.RawState)));
            var result = Imports.XInputGamePadGetState((uint)playerIndex, pState);
            var rawState = (GamePadState.RawState)Marshal.PtrToStructure(pState, typeof(GamePadState.RawState));
            Marshal.FreeHGlobal(pState);
            return new GamePadState(result == 0, rawState);
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            Imports.XInputGamePadSetState((uint)playerIndex, leftMotor, rightMotor);
        }
    }
}
