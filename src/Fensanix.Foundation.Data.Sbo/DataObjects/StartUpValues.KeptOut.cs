/*
 * Keeps one process-wide StartUpValues instance per database connection in a static dictionary
 * keyed by server and company database, created empty on first request; this class does not fill
 * the public fields that carry the settings. A client without a connection gets an instance stored
 * under a placeholder key. The first lookup with a real key moves that same instance under the
 * real key, so values set before connecting carry over. Instance methods look up a numbering
 * sequence for a document type and branch, and build pipe-separated keys for hiding buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net.Mail;

using Fensanix.Foundation.Data.Common;
using Fensanix.Foundation.Data.Common.Utilities;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    public class StartUpValues
    {
        #region Private Fields
        private static Foundation.Collections.TordeniaDictionary<string, StartUpValues> Values { get; set; } = new Foundation.Collections.TordeniaDictionary<string, StartUpValues>();
        private const string NO_CONNECTION = "No connection";
        #endregion

        #region Public Fileds

        public BranchInfo CurrentBranch;

        public Collection<BranchInfo> UserBranches;

        public bool UseMultipleBranches;

        public Foundation.Collections.TordeniaDictionary<string, int> ListOfBranchBySAPWhsCode;

        public bool ContinuousStockManagement;

        public int StandardUnitOfLength;

        public int StandardUnitOfWeight;

        public string LocalCurrency;

        public string DecimalsSeparator;

        public string ThousandsSeparator;

        public bool FolioNumbering;

        public string SPNEnabled;

        public int TotalsDecimals;

        public int PriceDecimals;

        public int MeasuringDecimals;

        public int QuantityDecimals;

        public List<SequenceInfo> ListOfSequences;

        public string DisplayBatchUOM;

        /// <summary>
        /// Returns if FiFo g lot numbering is installed in this database.
        /// </summary>
        public bool IsBeasInstalled;

        /// <summary>
        /// Returns if installed FiFo g lot numebering is compatible with this version of SboIntegration.
        /// </summary>
        public bool IsBeasVersionSupportedByWMS;

        public int BeasVersionNumber;
        #endregion

        #region public properties

        #region Code refactoring

        public string LoggedInUser { get; set; }
        public int LoggedInUserId { get; set; }
        public bool LoggedInUserIsSuperUser { get; set; }
        #endregion Code refactoring

        #endregion




        public Foundation.Collections.TordeniaDictionary<int, UserInfo> Users;
        public Foundation.Collections.TordeniaDictionary<int, string> UserGroups;

        /// <summary>
        /// Returns if checkbox SetReturnCostForReturnLines is set in TORDENIA Configuration form.
        /// </summary>
        public bool SetEnableReturnCostForReturnLines;

        /// <summary>
        /// Returns input further created by CreateKeyForHidingButtons (dbe3dde5-8308-4953-a610-f858e4db0ad7|msgPurchaseOrder|msgCreateGoodsReceiptPO).
        /// </summary>
        public List<string> ButtonsToHide;
        public List<Customization> Customizations;

        public Foundation.Collections.TordeniaDictionary<int, List<int>> GroupUserAssociation;

        public static string GetKey(TordeniaDbConnection connection)
        {
            // Example: Server SRV and CompanyDB DB give the key SRV\DB, and two connections to the
            // same server and database share one instance.
            return connection.ConnectionStringObject.Server + "\\" + connection.ConnectionStringObject.CompanyDB;
        }

        public static StartUpValues GetStartUpValues(TordeniaDbConnection connection)
        {
            var key = GetKey(connection);
            return GetStartUpValues(key);
        }

        private static StartUpValues GetStartUpValues(string key)
        {
            // Re-keys the placeholder entry the first time a real key is requested, so the
            // instance GetStartUpValuesForClient created before any connection becomes the one for
            // that connection.
            if (Values.Keys.Any(x => x == NO_CONNECTION) && key!= NO_CONNECTION)
            {
                var val = Values[NO_CONNECTION];
                Values.Remove(NO_CONNECTION);
                Values.Add(key, val);
            }
            if (!Values.TryGetValue(key, out var value))
            {
                value = new StartUpValues();
                Values.Add(key, value);
            }

            return value;
        }

        public static StartUpValues GetStartUpValuesForClient()
        {
            if (Values.Keys.Count == 0)
            {
                return GetStartUpValues(NO_CONNECTION);
            }
            // With entries present, it returns the one under whatever key Values.Keys yields
            // first, which is the only one when a single connection has been registered.
            return GetStartUpValues(Values.Keys.First());
        }

        public int? GetSequence(string documentType, int? branchID)
        {
            int? result = null;

            if (ListOfSequences != null && ListOfSequences.Any())
            {
                // A null branch on either side counts as 0, so a null branchID matches a sequence
                // whose BranchID is 0 or null. No list or no match gives null, and SingleOrDefault
                // throws InvalidOperationException when two sequences match the same type and
                // branch.
                var q = ListOfSequences.Where(s => (s.DocumentType == documentType && (s.BranchID ?? 0) == (branchID ?? 0)));
                if (q.Count() > 0)
                {
                    result = q.Select(s => s.SequenceCode).SingleOrDefault();
                }
            }

            return result;
        }

        public string CreateKeyForHidingButtons(string workflowName, string titleKey, string buttonKey)
        {
            // Example: wf, title and btn give wf|title|btn, and a null part becomes an empty
            // segment.
            return string.Join("|", new[] { workflowName, titleKey, buttonKey });
        }

    }
}
