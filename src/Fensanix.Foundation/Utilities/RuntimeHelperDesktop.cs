/*
 * Desktop-only runtime checks plus a screenshot of the application window. IsDotNET46Installed
 * reads the Release value of the .NET 4 Full setup key from the 32-bit registry view and compares
 * it with a threshold. When the EnableScreenCaptures switch is on, CaptureApplication measures the
 * process's main window through DWM, falling back to GetWindowRect. It then copies those screen
 * pixels into a bitmap and saves it as a PNG named by the local time. The nested Dwmapi and User32
 * classes hold the native declarations it uses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;
using System.Drawing.Imaging;
using Fensanix.Foundation.Collections;
using Microsoft.Win32;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;

using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Utilities
{
    public static class RuntimeHelperDesktop
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool IsDotNET46Installed()
        {
            // A missing key or a missing Release value yields false. The value is cast to int, so
            // it must be stored as a DWORD.
            using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                                    .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                if (rk != null && rk.GetValue("Release") != null)
                    return CheckFor46Version((int)rk.GetValue("Release"));
                else
                    return false;
            }
        }

        private static Boolean CheckFor46Version(int releaseKey)
        {
            if (releaseKey >= 393295) // v4.6 or later
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds a new dictionary on each call, holding a single CompilerVersion entry.
        /// </summary>
        public static TordeniaDictionary<String, String> GetProviderOptionsForCompilingCSScripts()
        {
            TordeniaDictionary<String, String> dictionary = new TordeniaDictionary<string, string>();
            dictionary.Add("CompilerVersion", "v4.0");
            return dictionary;
        }

        public static bool IsX64()
        {
            // Reflects the process bitness, not the operating system's, so a 32-bit process on
            // 64-bit Windows returns false.
            return (8 == IntPtr.Size);
        }

        public static bool EnableScreenCaptures;

        public static void CaptureApplication()
        {
            if (!EnableScreenCaptures)
                return;

            try
            {
                IntPtr handle = Process.GetCurrentProcess().MainWindowHandle;

                // Dwmapi correctly extracts window size, GetRect fails for some reason (user32.dll)
                User32.Rect rect = new User32.Rect();
                // A non-zero return is a failure code, in which case the plain window rectangle is
                // used instead.
                if (Dwmapi.DwmGetWindowAttribute(handle, Dwmapi.DWMWA_EXTENDED_FRAME_BOUNDS, out rect, Marshal.SizeOf(typeof(User32.Rect))) != 0)
                {
                    User32.GetWindowRect(handle, ref rect);
                }

                int width = rect.right - rect.left;
                int height = rect.bottom - rect.top;

                // If neither call fills the rectangle, for example when the process has no main
                // window, it stays all zeros and nothing is captured.
                if ((width <= 0) || (height <= 0))
                    return;

                var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);

                using (Graphics GFX = Graphics.FromImage(bmp))
                {
                    // Copies whatever is on screen at the window's coordinates, so any overlapping
                    // windows appear in the image too.
                    GFX.CopyFromScreen(rect.left, rect.top, 0, 0, new Size(width, height), CopyPixelOperation.SourceCopy);
                }

                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Elderix IT\WMS\ScreenCaptures");
                Directory.CreateDirectory(folder);
                // The timestamp contains no dot, so GetFileNameWithoutExtension leaves it
                // unchanged. Names therefore differ per millisecond.
                var path = Path.Combine(folder, Path.GetFileNameWithoutExtension(DateTime.Now.ToString("yyyyMMdd_HHmmss_fff")) + @".png");

                bmp.Save(path, ImageFormat.Png);
                s_log.Debug("Screen captured to " + path);
            }
            catch (Exception ex)
            {
                // Failures are only logged at debug level and never reach the caller.
                s_log.Debug($"Screen capture failed: {ex}");
            }
        }

        private static class Dwmapi
        {
            public const int DWMWA_EXTENDED_FRAME_BOUNDS = 9;

            [DllImport("dwmapi.dll")]
            public static extern int DwmGetWindowAttribute(IntPtr hwnd, int dwAttribute, out User32.Rect pvAttribute, int cbAttribute);
        }

        private static class User32
        {
            /// <summary>
            /// The field order must match the native RECT layout of four ints (16 bytes), since the
            /// struct is marshalled by position.
            /// </summary>
            public struct Rect
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }

            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowRect(IntPtr hWnd, ref Rect rect);
        }

    }
}
