/*
 * Obtains the add-on's license and turns it into license entries. GetLicense reads the SAP license
 * server address from app settings and asks SboLicensingProvider for the installation and system
 * numbers. It then either loads a manual license file, or downloads the encrypted license online
 * and falls back to the last saved online copy. Each candidate is decrypted, checked against the
 * installation number and merged by ProcessLicence into the shared license data. The result is a
 * tuple of the license data and an error message, and the message is null only on success.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing.Controllers;
using Fensanix.Foundation.Licensing.Data;
using Fensanix.Foundation.Licensing.Data.Definitions;
using Fensanix.Foundation.Utilities;
using SAPBusinessOneLicense;
using SBOLicense;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;


namespace Fensanix.Foundation.Licensing.Providers
{
    /// <summary>
    /// Provides licensing information from Elderix.
    /// </summary>
    public class ElderixLicensingProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Product identifier passed twice in the download request, stored as the AddonIdentifier
        /// of the license data, and mapped to the AddOnUser type.
        /// </summary>
        private const string ADDON_IDENTIFIER = "TORDENIA_WMS_ADDON";

        /// <summary>
        /// Defined by casting an integer rather than naming an enum member; the static constructor
        /// adds it to the allowed protocols.
        /// </summary>
        private const SecurityProtocolType Tls13 = (SecurityProtocolType)12288;

        /// <summary>
        /// Runs once before the class is first used and changes the protocol set for the whole
        /// process. The |= adds Tls12 to the protocols already enabled instead of replacing them. A
        /// NotSupportedException when adding the second protocol is swallowed, so startup continues
        /// with the first one added.
        /// </summary>
        static ElderixLicensingProvider()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            try
            {
                // TLS 1.3 is not supported on every system.
                ServicePointManager.SecurityProtocol |= Tls13;
            }
            catch (NotSupportedException)
            {

            }
        }

        /// <summary>
        /// Download the license from Elderix using the LicenseController.
        /// </summary>
        /// <returns>Encrypted license string.</returns>
        public static string DownloadLicense(string installationNumber, string systemNumber, string sapLicenseServer, Version version)
        {
            string encryptedLicense = null;
            try
            {
                // The request values are fixed apart from the installation number, system number,
                // server and version: the add-on identifier twice, two zeros, an empty dictionary
                // and false.
                encryptedLicense  = ElderixLicenseDownloadController.DownloadLicense(
                    new ElderixLicenseParameters(installationNumber,
                        systemNumber,
                        ADDON_IDENTIFIER,
                        ADDON_IDENTIFIER,
                        0,
                        0,
                        sapLicenseServer,
                        version,
                        new Dictionary<string, int>(),
                        false));
            }
            catch (Exception e)
            {
                // Any failure, including the WebException the controller raises for error
                // responses or for data that fails its decrypt test, is logged and becomes a null
                // return.
                s_log.Error(e);
            }
            return encryptedLicense;
        }

        /// <summary>
        /// Returns the decrypted license, or null when decryption reports error identifiers or
        /// throws. The four strings are passed in order as the messages for empty data, malformed
        /// XML, the wrong schema and corrupt data.
        /// </summary>
        public static SBOLicense.License DecryptLicense(string encryptedLicense)
        {
            List<string> errorMessageIdentifiers;
            SBOLicense.License license = null;
            try
            {
                license =
                    LicenseController.DecryptLicenseData(encryptedLicense, out errorMessageIdentifiers,
                        "License was empty message", "License had malformed XML message",
                        "License had incorrect XML Schema",
                        "License has corrupt data (Parse Error message)");

                // A non-empty error list makes the result unusable, so each identifier is logged
                // and null is returned even if a license object came back.
                if (errorMessageIdentifiers != null && errorMessageIdentifiers.Count > 0)
                {
                    foreach (var errorMessageResource in errorMessageIdentifiers)
                    {
                        s_log.Error(errorMessageResource);
                    }

                    return null;
                }
            }
            catch (Exception e)
            {
                s_log.Error(e);
            }

            return license;
        }

        /// <summary>
        /// Accepts the license only when its customer identifier equals the installation number
        /// under ordinal, case-sensitive string equality; a mismatch is logged with both values.
        /// </summary>
        private static bool ValidateLicense(SBOLicense.License license, string installationNumber)
        {
            if (license.CustomerIdentifier != installationNumber)
            {
                s_log.Error("Invalid installation number in the license is (" + license.CustomerIdentifier +
                            "), should be (" + installationNumber + ")");
                return false;
            }

            return true;
        }

        private static string LoadOfflineLicense(string licenseDataFileName)
        {
            string encryptedLicense = null;
            try
            {
                // A missing file gives null without logging; read errors are logged and also give
                // null.
                if (File.Exists(licenseDataFileName))
                {
                    encryptedLicense = File.ReadAllText(licenseDataFileName);
                }
            }
            catch (Exception exc)
            {
                s_log.Error(exc);
            }

            return encryptedLicense;
        }

        private static bool SaveOfflineLicense(string licenseFileName, string encryptedLicense)
        {
            try
            {
                // Creates the target folder if needed and then overwrites any existing file; any
                // failure is logged and the method returns false.
                Directory.CreateDirectory(Path.GetDirectoryName(licenseFileName));
                File.WriteAllText(licenseFileName, encryptedLicense);
                return true;
            }
            catch (Exception exc)
            {
                s_log.Error(exc);
            }

            return false;
        }

        /// <summary>
        /// Merges a decrypted license into the license data and creates the container when the
        /// reference is null. The main product and each component get an entry keyed by the mapped
        /// type, and an existing entry is updated in place so fields such as InUseCount survive.
        /// Entries whose type is not in the license are then removed. Example: the data holds
        /// AddOnUser and Mod_EDI, and the license has main TORDENIA_WMS_ADDON with component
        /// TORDENIA_WMS_3PL. The result is AddOnUser updated, Mod_3PL added and Mod_EDI dropped.
        /// </summary>
        private static void ProcessLicence(ref TordeniaLicenseData tordeniaLicenseData, SBOLicense.License license, string systemNumber)
        {
            // Held for the whole merge, so other updates taken under this lock cannot interleave
            // with the list replacement at the end.
            lock (TordeniaLicenseData.LockObject)
            {
                if (tordeniaLicenseData == null)
                {
                    tordeniaLicenseData = new TordeniaLicenseData();
                    tordeniaLicenseData.Licenses = new List<Fensanix.Foundation.Licensing.Data.License>();
                    tordeniaLicenseData.HostSystem = new Fensanix.Foundation.Licensing.Data.HostSystem();
                }

                // Host identity is overwritten on every merge: the installation number comes from
                // the license and the system number from the caller.
                tordeniaLicenseData.AddonIdentifier = ADDON_IDENTIFIER;
                tordeniaLicenseData.HostSystem.InstallationNumber = license.CustomerIdentifier;
                tordeniaLicenseData.HostSystem.SystemNumber = systemNumber;

                Data.License globalLicense = tordeniaLicenseData.Licenses.Find(x => x.Type == TordeniaNameFromElderixName(license.ProductIdentifier));
                if (globalLicense == null)
                {
                    globalLicense = new Data.License();
                    tordeniaLicenseData.Licenses.Add(globalLicense);
                }

                globalLicense.Count = license.NumberOfUsers;
                globalLicense.ValidFrom = license.ValidFrom;
                globalLicense.ValidTill = license.ValidTo;
                // The main product entry is always bound to assigned names.
                globalLicense.UseAssignedName = true;
                globalLicense.Type = TordeniaNameFromElderixName(license.ProductIdentifier);
                globalLicense.MaxSupportedVersion = license.Version;

                // Each component entry's Value carries its own product identifier, seat count and
                // validity window.
                foreach (var component in license.Components)
                {
                    Fensanix.Foundation.Licensing.Data.License addOnLicense =
                        tordeniaLicenseData.Licenses.Find(x => x.Type == TordeniaNameFromElderixName(component.Value.ProductIdentifier));
                    if (addOnLicense == null)
                    {
                        addOnLicense = new Fensanix.Foundation.Licensing.Data.License();
                        tordeniaLicenseData.Licenses.Add(addOnLicense);
                    }

                    addOnLicense.Count = component.Value.NumberOfUsers;
                    addOnLicense.ValidFrom = component.Value.ValidFrom;
                    addOnLicense.ValidTill = component.Value.ValidTo;
                    // A component is bound to assigned names only when its identifier equals the
                    // add-on identifier, so TORDENIA_WMS_3PL, for example, gets false.
                    addOnLicense.UseAssignedName = IsAssignedNameComponent(component.Value.ProductIdentifier);
                    addOnLicense.Type = TordeniaNameFromElderixName(component.Value.ProductIdentifier);
                    // Components take the main license's version, not a version of their own.
                    addOnLicense.MaxSupportedVersion = license.Version;
                }

                // drop excess licenses
                List<string> modules = license.Components.Select(x => TordeniaNameFromElderixName(x.Value.ProductIdentifier))
                    .ToList();
                // Adding the main product's type keeps its entry from being filtered out.
                modules.Add(TordeniaNameFromElderixName(license.ProductIdentifier));
                // Builds a new list instead of removing entries in place, so a reference to the
                // old list taken earlier still holds every entry.
                tordeniaLicenseData.Licenses = tordeniaLicenseData.Licenses.Where(x => modules.Contains(x.Type)).ToList();
            }
        }

        /// <summary>
        /// Maps product identifiers to license type names; for example, TORDENIA_WMS_TRACK gives
        /// Mod_TNT. An identifier not listed is returned unchanged and becomes the type as it is.
        /// </summary>
        private static string TordeniaNameFromElderixName(string productName)
        {
            switch (productName)
            {
                case ADDON_IDENTIFIER:
                    return LicenseType.AddOnUser;
                case "TORDENIA_WMS_3PL":
                    return LicenseType.Mod_3PL;
                case "TORDENIA_WMS_EDI":
                    return LicenseType.Mod_EDI;
                case "TORDENIA_WMS_DEVICE":
                    return LicenseType.DeviceClient;
                case "TORDENIA_WMS_TRACK":
                    return LicenseType.Mod_TNT;
                default:
                    return productName;
            }
        }

        
        /// <summary>
        /// Checks if license is assigned name component.
        /// </summary>
        private static bool IsAssignedNameComponent(string productName)
        {
            return productName == ADDON_IDENTIFIER;
        }


        /// <summary>
        /// The port goes to the LicenseHelper for the SAP license server, and tordeniaLicense may
        /// be null on entry. On failure, errors before the license step return the passed-in data,
        /// while a failed manual or online load returns null data.
        /// </summary>
        public static Tuple<TordeniaLicenseData, string> GetLicense(TordeniaLicenseData tordeniaLicense, bool useManualLicensing, int port)
        {
            // Nothing else can run without this setting, so the method returns at once with the
            // data unchanged.
            string saplicServer = ConfigMgr.GI.GetAppSetting("SapLicenseServer");
            LicenseHelper sboLicenseHelper;
            if (!string.IsNullOrEmpty(saplicServer))
            {
                sboLicenseHelper = new LicenseHelper("https://" + saplicServer + "/license/");
                sboLicenseHelper.SetPort(port);
            }
            else
            {
                s_log.Error("License server is not configured");
                return new Tuple<TordeniaLicenseData, string>(tordeniaLicense, "License server is not configured");
            }


            var provider = new SboLicensingProvider(sboLicenseHelper, saplicServer);
            TordeniaLicenseServerService.ReadHostSystemKeyEventArgs args =
                new TordeniaLicenseServerService.ReadHostSystemKeyEventArgs();
            // Fills the installation number, system number, server and ServerDown flag; a failure
            // shows only through these fields.
            provider.RetrieveSBOLicenseData(args);

            if (string.IsNullOrEmpty(args.InstallationNumber))
            {
                var message = ("Installation number not found. Please run the installer and update it.");
                s_log.Error(message);
                return new Tuple<TordeniaLicenseData, string>(tordeniaLicense, message);
            }

            if (string.IsNullOrEmpty(args.SystemNumber))
            {
                // An empty system number counts as a server fault when the lookup threw, and
                // otherwise as an installation number the server does not know.
                if (args.ServerDown)
                {
                    var message = ("License server error. Please restart the server tools or change port.");
                    s_log.Error(message);
                    return new Tuple<TordeniaLicenseData, string>(tordeniaLicense, message);
                }
                else
                {
                    var message = ("System number not found for installation number " + args.InstallationNumber +
                                   ". Please check the company database for correct license and run the installer to update it.");
                    s_log.Error(message);
                    return new Tuple<TordeniaLicenseData, string>(tordeniaLicense, message);
                }
            }

            SBOLicense.License license = null;
            string encryptedLicense = null;

            // The entry assembly's version is used for the request.
            var version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

            // Manual mode reads only the plain TordeniaLicenseData.xml in the app data folder and
            // never contacts the download service.
            if (useManualLicensing)
            {
                if (!CheckOfflineLicense(ref tordeniaLicense, args, ref encryptedLicense, null))
                {
                    s_log.Error("Offline license cannot be retrieved");
                    return new Tuple<TordeniaLicenseData, string>(null, "Offline license cannot be retrieved. Installation number " + args.InstallationNumber + ", System number: " + args.SystemNumber);
                }
            }
            else
            {
                // online license
                bool isLicenseValid = false;
                // Download failures already come back as null, so each later step checks for null
                // instead of catching.
                encryptedLicense = DownloadLicense(args.InstallationNumber, args.SystemNumber, saplicServer, version);
                if (string.IsNullOrEmpty(encryptedLicense))
                {
                    s_log.Error("Could not retrieve online elderix license");
                }
                else
                {
                    license = DecryptLicense(encryptedLicense);
                }
                if (license == null)
                {
                    s_log.Error("Could not decrypt online license");
                }
                else
                {
                    // Only a license for this installation is merged and then saved as
                    // TordeniaLicenseData_online.xml, which is the copy the fallback below reads.
                    if (ValidateLicense(license, args.InstallationNumber))
                    {
                        ProcessLicence(ref tordeniaLicense, license, args.SystemNumber);
                        string onlineLicenseFile = FileName.TordeniaLicense("online");
                        var licenseFile = Path.Combine(FileName.AppDataFolder, onlineLicenseFile);
                        // The license is already merged when saving fails, so the data is returned
                        // with an error message and the fallback is not tried.
                        if (!SaveOfflineLicense(licenseFile, encryptedLicense))
                        {
                            s_log.Error("Could not save online file");
                            return new Tuple<TordeniaLicenseData, string>(tordeniaLicense, "Could not save online file");
                        }
                        isLicenseValid = true;
                    }
                }

                // Reached when download, decryption or validation failed; the last saved online
                // copy is tried with the same checks.
                if (!isLicenseValid)
                {
                    // if online is not working, use the saved copy of the online license
                    if (CheckOfflineLicense(ref tordeniaLicense, args, ref encryptedLicense, "online"))
                    {
                        isLicenseValid = true;
                    }
                    else
                    {
                        s_log.Error("Could not retrieve online fallback license");
                    }
                }

                // Both the download and the saved copy failed, so null data is returned even when
                // data was passed in.
                if (!isLicenseValid)
                {
                    var message = "Online license cannot be retrieved. Installation number " +
                                  args.InstallationNumber + ", System number: " + args.SystemNumber;
                    s_log.Error("Could not retrieve online license");
                    return new Tuple<TordeniaLicenseData, string>(null, message);
                }

            }

            if (tordeniaLicense == null)
            {
                var message = "Online or offline license cannot be retrieved. Installation number " +
                                  args.InstallationNumber + ", System number: " + args.SystemNumber;
                s_log.Error("Could not retrieve online or offline license");
                return new Tuple<TordeniaLicenseData, string>(null, message);
            }

            var loadMethod = useManualLicensing ? "manual" : "automatic";
            s_log.Info("Loaded " + loadMethod + " license");

            return new Tuple<TordeniaLicenseData, string>(tordeniaLicense, null);
        }

        /// <summary>
        /// Loads the license file for the postfix, which is null for the plain file or "online" for
        /// the saved download, then decrypts, validates and merges it. Returns false if any step
        /// fails and leaves the data untouched in that case. The loaded text is handed back through
        /// encryptedLicense.
        /// </summary>
        private static bool CheckOfflineLicense(ref TordeniaLicenseData tordeniaLicense,
                                                TordeniaLicenseServerService.ReadHostSystemKeyEventArgs e,
                                                ref string encryptedLicense, string postfix)
        {
            bool result = false;
            SBOLicense.License license = null;
            var licenseFile = Path.Combine(FileName.AppDataFolder, FileName.TordeniaLicense(postfix));
            encryptedLicense = LoadOfflineLicense(licenseFile);
            if (string.IsNullOrEmpty(encryptedLicense))
            {
                s_log.Debug("Offline license cannot be retrieved.");
            }
            else
            {
                license = DecryptLicense(encryptedLicense);
            }

            // The null check comes first so ValidateLicense never receives a missing license.
            if (license != null && ValidateLicense(license, e.InstallationNumber))
            {
                ProcessLicence(ref tordeniaLicense, license, e.SystemNumber);
                result = true;
            }

            return result;
        }
    }
}
