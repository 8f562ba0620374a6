using System;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.Win32
{
    /// <summary>
    /// Windows API calls used by this assembly: the foreground lock timeout, the foreground
    /// window, rounded window regions and synthesized keyboard input.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>SystemParametersInfo actions.</summary>
        internal enum SPI : uint
        {
            SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000,
            SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001
        }

        /// <summary>SystemParametersInfo flags.</summary>
        [Flags]
        internal enum SPIF : uint
        {
            SPIF_UPDATEINIFILE = 0x01,
            SPIF_SENDCHANGE = 0x02
        }

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        internal static extern bool SystemParametersInfoGet(uint action, uint param, ref uint vparam, uint init);

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        internal static extern bool SystemParametersInfoSet(uint action, uint param, uint vparam, uint init);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DeleteObject(IntPtr hObject);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern uint SendInput(uint numberOfInputs, INPUT[] inputs, int sizeOfInputStructure);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern uint SendInput(uint numberOfInputs, INPUTx64[] inputs, int sizeOfInputStructure);
    }

    /// <summary>INPUT.type values.</summary>
    internal enum InputType : uint
    {
        Mouse = 0,
        Keyboard = 1,
        Hardware = 2
    }

    /// <summary>KEYBDINPUT.dwFlags values.</summary>
    [Flags]
    internal enum KEYEVENTF : uint
    {
        EXTENDEDKEY = 0x0001,
        KEYUP = 0x0002,
        UNICODE = 0x0004,
        SCANCODE = 0x0008
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct KEYBDINPUT
    {
        public ushort wVk;
        public ushort wScan;
        public uint dwFlags;
        public uint time;
        public IntPtr dwExtraInfo;
    }

    /// <summary>
    /// INPUT of a 32-bit process: the union starts at 4 and the whole is as large as MOUSEINPUT
    /// makes it (28 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    internal struct INPUT
    {
        [FieldOffset(0)]
        public uint type;
        [FieldOffset(4)]
        public KEYBDINPUT ki;
    }

    /// <summary>
    /// INPUT of a 64-bit process: the union is 8-aligned and the whole is 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct INPUTx64
    {
        [FieldOffset(0)]
        public uint type;
        [FieldOffset(8)]
        public KEYBDINPUT ki;
    }
}
