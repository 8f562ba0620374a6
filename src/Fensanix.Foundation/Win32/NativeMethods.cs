using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Fensanix.Foundation.Win32
{
    /// <summary>
    /// Windows API calls used by the Foundation assemblies and the product: the device context of
    /// a whole window, the foreground lock timeout, the foreground window, rounded window regions,
    /// synthesized keyboard input and scrolling a control while something is dragged over it.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>SystemParametersInfo actions.</summary>
        public enum SPI : uint
        {
            SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000,
            SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001
        }

        /// <summary>SystemParametersInfo flags.</summary>
        [Flags]
        public enum SPIF : uint
        {
            SPIF_UPDATEINIFILE = 0x01,
            SPIF_SENDCHANGE = 0x02
        }

        private const int WM_VSCROLL = 0x0115;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;

        /// <summary>
        /// How close (in pixels) to the top or bottom edge the cursor must be for
        /// <see cref="Scroll"/> to scroll.
        /// </summary>
        private const int ScrollMargin = 20;

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        public static extern bool SystemParametersInfoGet(uint action, uint param, ref uint vparam, uint init);

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        public static extern bool SystemParametersInfoSet(uint action, uint param, uint vparam, uint init);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint SendInput(uint numberOfInputs, INPUT[] inputs, int sizeOfInputStructure);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint SendInput(uint numberOfInputs, INPUTx64[] inputs, int sizeOfInputStructure);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Scrolls the control one line up when the cursor is near its top edge and one line down
        /// when it is near its bottom edge, as a drag-over handler needs to reach hidden rows.
        /// </summary>
        public static void Scroll(Control control)
        {
            Point position = control.PointToClient(Control.MousePosition);

            if (position.Y < ScrollMargin)
            {
                SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEUP, IntPtr.Zero);
            }
            else if (position.Y > control.ClientSize.Height - ScrollMargin)
            {
                SendMessage(control.Handle, WM_VSCROLL, (IntPtr)SB_LINEDOWN, IntPtr.Zero);
            }
        }
    }

    /// <summary>INPUT.type values.</summary>
    public enum InputType : uint
    {
        Mouse = 0,
        Keyboard = 1,
        Hardware = 2
    }

    /// <summary>KEYBDINPUT.dwFlags values.</summary>
    [Flags]
    public enum KEYEVENTF : uint
    {
        EXTENDEDKEY = 0x0001,
        KEYUP = 0x0002,
        UNICODE = 0x0004,
        SCANCODE = 0x0008
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct KEYBDINPUT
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
    public struct INPUT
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
    public struct INPUTx64
    {
        [FieldOffset(0)]
        public uint type;
        [FieldOffset(8)]
        public KEYBDINPUT ki;
    }
}
