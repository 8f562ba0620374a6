// Stand-in for CefSharp's process-wide Cef class, CefSettings and LogSeverity (CefSharp.Common),
// with the members the Logex GUI calls. There is no Chromium here: Initialize keeps the settings
// it is given, creates the cache folder they name, and reports the process as initialized once.
using System.Collections.Generic;
using System.IO;

namespace CefSharp
{
    public enum LogSeverity
    {
        Default,
        Verbose,
        Info,
        Warning,
        Error,
        Fatal,
        Disable = 99
    }

    public static class Cef
    {
        private static readonly object s_lock = new object();

        /// <summary>
        /// Null until Initialize ran, then true (as CefSharp, where it is a nullable flag).
        /// </summary>
        public static bool? IsInitialized { get; private set; }

        /// <summary>
        /// The settings of the successful Initialize call.
        /// </summary>
        public static CefSettingsBase Settings { get; private set; }

        /// <summary>
        /// Initializes once per process; a second call returns false, as in CefSharp.
        /// </summary>
        public static bool Initialize(CefSettingsBase settings)
        {
            lock (s_lock)
            {
                if (IsInitialized == true)
                {
                    return false;
                }
                if (!string.IsNullOrEmpty(settings.CachePath))
                {
                    Directory.CreateDirectory(settings.CachePath);
                }
                Settings = settings;
                IsInitialized = true;
                return true;
            }
        }
    }

    public abstract class CefSettingsBase
    {
        private readonly Dictionary<string, string> m_commandLineArgs = new Dictionary<string, string>();

        public string CachePath { get; set; }

        public bool PersistSessionCookies { get; set; }

        public LogSeverity LogSeverity { get; set; }

        public string LogFile { get; set; }

        public IDictionary<string, string> CefCommandLineArgs
        {
            get { return m_commandLineArgs; }
        }
    }
}
