// Stand-in for the licence generation request and settings classes of the outside licence-tooling
// library TxExtensionModulesBoImpl (namespace TxExtensionModulesBoImpl.TxLicensingBOImplementations;
// no registry serves it): they only hold what the licence generator reads.
using System;
using System.Collections.Generic;
using TxDataSets;

namespace TxExtensionModulesBoImpl.TxLicensingBOImplementations
{
    public class RequestRec
    {
        public string LicenseSetCode { get; set; }
        public int Quantity { get; set; }
        public int EmployeeQuantity { get; set; }
        public int TerminalQuantity { get; set; }
        public bool IsServerLicense { get; set; }
        public DateTime Expiration { get; set; }
    }

    public class GeneratorLicenseRequestParams
    {
        public List<RequestRec> Requests { get; } = new List<RequestRec>();
        public string HardwareKey { get; set; }
        public string WebServerHardwareKey { get; set; }
        public string InstallNumber { get; set; }
        public string SystemNumber { get; set; }
    }

    public class LicenseGeneratorSettings
    {
        public string KeyID { get; set; }
        public string PrivateKey { get; set; }

        /// <summary>
        /// Licence set templates, one row per code.
        /// </summary>
        public TxDataSet.LicenseSetsDataTable LicenseSets { get; } = TxDataSet.Me.NewLicenseSetsDataTable();

        /// <summary>
        /// Returns the template row for a licence set code, or null for an unknown code.
        /// </summary>
        public TxDataSet.LicenseSetsRow GetLicenseForCode(string code)
        {
            foreach (TxDataSet.LicenseSetsRow row in LicenseSets)
            {
                if (row.Code == code)
                {
                    return row;
                }
            }
            return null;
        }
    }
}
