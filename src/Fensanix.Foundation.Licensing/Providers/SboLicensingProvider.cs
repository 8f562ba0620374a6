/*
 * Reads the host's installation number from app settings and asks the SAP license server, through
 * the given LicenseHelper, for the matching system number. Both results, the server name and a
 * server-down flag are written into the caller's event args.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using SAPBusinessOneLicense;
using System;
using System.Reflection;


namespace Fensanix.Foundation.Licensing.Providers
{
    /// <summary>
    /// Provides licensing information from the SAP license server.
    /// </summary>
    public class SboLicensingProvider
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        LicenseHelper m_sboLicenseHelper;
        string m_sapLicenseServer;

        public SboLicensingProvider(LicenseHelper sboLicenseHelper, string sapLicenseServer)
        {
            m_sboLicenseHelper = sboLicenseHelper;
            m_sapLicenseServer = sapLicenseServer;
        }

        /// <summary>
        /// Retrieves installation and system number from SAP.
        /// </summary>
        public void RetrieveSBOLicenseData(TordeniaLicenseServerService.ReadHostSystemKeyEventArgs e)
        {
            try {
                // Reset first so the flag reflects only this call.
                e.ServerDown = false;
                if (m_sboLicenseHelper != null)
                {
                    string installationNumber = ConfigMgr.GI.GetAppSetting("InstallationNumber");
                    e.InstallationNumber = installationNumber;
                    GetSystemNumberResult systemNumber = m_sboLicenseHelper.GetSystemNumber(new GetSystemNumberParam{sInstallNo = installationNumber});
                    e.SapLicenseServer = m_sapLicenseServer;
                    e.SystemNumber = systemNumber.pSysNum;
                }
                else
                {
                    // Without a helper the three fields become empty strings and ServerDown stays
                    // false.
                    e.InstallationNumber = "";
                    e.SystemNumber = "";
                    e.SapLicenseServer = "";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the system number call, marks the server as
                // down. InstallationNumber may already be set while SystemNumber is not, and
                // GetLicense reports that case as a server error.
                e.ServerDown = true;
                s_log.Error("License server is " + m_sapLicenseServer);
                s_log.Error(ex.ToString());
            }
        }
    }
}
