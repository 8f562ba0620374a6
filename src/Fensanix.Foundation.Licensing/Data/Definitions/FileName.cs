using System;
using System.IO;


namespace Fensanix.Foundation.Licensing.Data.Definitions
{
    public static class FileName
    {
        /// <summary>
        /// A null or empty postfix gives the plain name; for example "online" gives
        /// TordeniaLicenseData_online.xml.
        /// </summary>
        public static string TordeniaLicense(string postFix) =>
            string.IsNullOrEmpty(postFix) == false ? $"TordeniaLicenseData_{postFix}.xml" : "TordeniaLicenseData.xml";

        public static string TordeniaLicenseConfig(string postFix) => 
            string.IsNullOrEmpty(postFix) == false ? $"TordeniaLicenseConfigData_{postFix}.xml" : "TordeniaLicenseConfigData.xml";

        /// <summary>
        /// This sits under the machine-wide common application data folder, so every user account
        /// shares the same license files.
        /// </summary>
        public static string AppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fensanix\\LicenceService");
    }
}
