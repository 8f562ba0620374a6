using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Fensanix.Foundation.SboGui.Utilities
{
    /// <summary>
    /// Finds the client's main window and its child windows, so a .NET form can be placed inside
    /// a client form. The client's main window is the top-level window whose title holds the
    /// company name or the company database.
    /// </summary>
    public static class SboDotNetContainerHelper
    {
        private const int GWL_STYLE = -16;
        private const int WS_CLIPCHILDREN = 0x02000000;

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", EntryPoint = "SetParent", SetLastError = true)]
        private static extern IntPtr NativeSetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Returns the client's main window, or IntPtr.Zero when no window title holds the company
        /// name or database, or on a system without the window functions (the client of the UI API
        /// stand-in has no window).
        /// </summary>
        public static IntPtr FindSBOClientWindow(string companyName, string companyDB)
        {
            IntPtr result = IntPtr.Zero;
            try
            {
                EnumWindows((hWnd, lParam) =>
                {
                    var title = new StringBuilder(256);
                    GetWindowText(hWnd, title, title.Capacity);
                    string text = title.ToString();
                    if ((!string.IsNullOrEmpty(companyName) && text.Contains(companyName))
                        || (!string.IsNullOrEmpty(companyDB) && text.Contains(companyDB)))
                    {
                        result = hWnd;
                        return false;
                    }
                    return true;
                }, IntPtr.Zero);
            }
            catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
            {
            }
            return result;
        }

        /// <summary>
        /// Returns the child windows the client's main window holds now; empty when the client
        /// window is not found.
        /// </summary>
        public static List<IntPtr> GetChildWindows(string companyName, string companyDB)
        {
            var result = new List<IntPtr>();
            IntPtr clientWindow = FindSBOClientWindow(companyName, companyDB);
            if (clientWindow != IntPtr.Zero)
            {
                EnumChildWindows(clientWindow, (hWnd, lParam) =>
                {
                    result.Add(hWnd);
                    return true;
                }, IntPtr.Zero);
            }
            return result;
        }

        /// <summary>
        /// Returns the first child window of the client that is not among the old ones, or
        /// IntPtr.Zero when there is none.
        /// </summary>
        public static IntPtr GetNewChildWindow(string companyName, string companyDB, List<IntPtr> oldChildHandles)
        {
            foreach (IntPtr handle in GetChildWindows(companyName, companyDB))
            {
                if (!oldChildHandles.Contains(handle))
                {
                    return handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Puts the window inside the new parent and returns its previous parent; IntPtr.Zero
        /// means it failed, and Marshal.GetLastWin32Error tells why.
        /// </summary>
        public static IntPtr SetParent(IntPtr child, IntPtr newParent)
        {
            if (newParent == IntPtr.Zero)
                return IntPtr.Zero;
            return NativeSetParent(child, newParent);
        }

        /// <summary>
        /// Keeps the container window from painting over the window placed inside it.
        /// </summary>
        public static void FixWindowStyle(IntPtr container)
        {
            if (container == IntPtr.Zero)
                return;
            SetWindowLong(container, GWL_STYLE, GetWindowLong(container, GWL_STYLE) | WS_CLIPCHILDREN);
        }
    }
}
