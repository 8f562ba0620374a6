using System;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.Win32
{
    /// <summary>
    /// Windows API calls used by this assembly: the device context of a whole window.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
    }
}
