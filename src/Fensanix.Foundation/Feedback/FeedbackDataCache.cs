/*
 * Holds process-wide feedback details in static, freely settable properties. The static
 * constructor reads the .NET Framework version from the registry, sets CanConnect to true and
 * creates an empty AddOnsList; every other property keeps its default until other code assigns it.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;

namespace Fensanix.Foundation.Feedback
{
    public static class FeedbackDataCache
    {
        public static string ProductIdentifier { get; set; }
        public static string AddonHumanName { get; set; }
        public static string InstallationId { get; set; }
        public static string DatabaseName { get; set; }
        public static string CompanyName { get; set; }
        public static string Localization { get; set; }
        public static bool CanConnect { get; set; }
        public static List<string> AddOnsList { get; set; }
        public static bool ConnectedToDi { get; set; }
        public static string CurrentDatabaseType { get; set; }
        public static SboVersionMajorEnum? SapVersionMajor { get; set; }
        public static int? SapVersionRaw { get; set; }
        public static string Username { get; set; }
        public static bool HasCockpitEnabled { get; set; }
        public static bool IsSuperUser { get; set; }
        public static string DotNetFrameworkVersion { get; set; }
        public static bool ConnectedToUi { get; set; }
        public static string CurrentRunningLanguage { get; set; }

        /// <summary>
        /// Runs once, before the first use of any member, so the registry read happens on the first
        /// access to the class.
        /// </summary>
        static FeedbackDataCache()
        {
            DotNetFrameworkVersion = GetHighestInstalledVersion();
            CanConnect = true;
            AddOnsList = new List<string>();
        }
        /// <summary>
        /// Opens HKLM through the 32-bit registry view and reads the Version value under the v5
        /// Full setup key when that key exists. Otherwise it reads the v4 Full key, and it returns
        /// null when neither key is present.
        /// </summary>
        private static string GetHighestInstalledVersion()
        {
            using (RegistryKey parentKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey normalKeys = parentKey32.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v5\Full\"))
            {
                if (normalKeys != null)
                {
                    return normalKeys.GetValue("Version").ToString();
                }
            }

            using (RegistryKey parentKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey normalKeys = parentKey32.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                return normalKeys?.GetValue("Version").ToString();
            }
        }
    }
}
