/*
 * Declares the native entry points of gamepad.dll, which set up DirectInput and a gamepad for a
 * window handle, report whether the device was found and acquired, copy pressed keys into a fixed
 * 32-byte structure, and tear both objects down again.
 */
namespace KeyConfig.GamePadApi
{
    using System;
    using System.Runtime.InteropServices;

    public static class GamePadApi
    {
        public const int DirectInputOK = 0;

        [DllImport("gamepad.dll", EntryPoint = "CreateDirectInput")]
        public static extern int CreateDirectInput();

        [DllImport("gamepad.dll", EntryPoint = "CreateGamePad")]
        public static extern int CreateGamePad(IntPtr hwnd);

        /// <summary>
        /// With no MarshalAs attribute, the ref bool is marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("gamepad.dll", EntryPoint = "IsGamePadFound")]
        public static extern int IsGamePadFound(ref bool deviceFound);

        [DllImport("gamepad.dll", EntryPoint = "IsGamePadAcquired")]
        public static extern int IsGamePadAcquired(ref bool deviceAcquired);

        [DllImport("gamepad.dll", EntryPoint = "GetPressedKeys")]
        public static extern int GetPressedKeys(ref GamePadBuffer buffer, int cbBuffer);

        [DllImport("gamepad.dll", EntryPoint = "DeleteDirectInput")]
        public static extern void DeleteDirectInput();

        [DllImport("gamepad.dll", EntryPoint = "DeleteGamePad")]
        public static extern void DeleteGamePad();
    }

    public struct GamePadBuffer
    {
        /// <summary>
        /// Marshals inline as exactly 32 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Buffer;
    }
}
