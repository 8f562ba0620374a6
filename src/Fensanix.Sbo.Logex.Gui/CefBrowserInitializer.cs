/*
 * Sets up the CefSharp browser runtime once per process. It uses a per-user cache folder, keeps
 * session cookies, writes a verbose log into that folder and logs a warning if setup fails.
 */
using System;
using System.IO;
using CefSharp;
using CefSharp.WinForms;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Gui
{
    internal static class CefBrowserInitializer
    {
        private static readonly ILog s_log = LogProvider.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static void EnsureInitialized()
        {
            // Cef.Initialize may run only once per process, so later calls return here and the
            // first settings stay in force.
            if (Cef.IsInitialized == true)
            {
                return;
            }

            string cachePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Fensanix", "Logex", "CefCache");
            // CreateDirectory does nothing when the folder already exists. The cache and the debug
            // log file below both go into this folder.
            Directory.CreateDirectory(cachePath);

            var settings = new CefSettings
            {
                CachePath = cachePath,
                PersistSessionCookies = true,
                LogSeverity = LogSeverity.Verbose,
                LogFile = Path.Combine(cachePath, "cef_debug.log"),
            };
            settings.CefCommandLineArgs["do-not-de-elevate"] = "1";

            if (!Cef.Initialize(settings))
            {
                s_log.Warn("Cef.Initialize failed; ChromiumWebBrowser controls will "
                    + "fall back to default CefSharp settings.");
            }
        }
    }
}
