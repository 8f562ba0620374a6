using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    /// <summary>
    /// Holds the startUp values for the current session
    /// </summary>
    public class StartUpValues
    {
        private const string NO_CONNECTION = "No connection";

        /// <summary>
        /// Holds the current branch.
        /// </summary>
        public BranchInfo CurrentBranch;

        /// <summary>
        /// Holds all of the branches
        /// </summary>
        public Collection<BranchInfo> UserBranches;

        /// <summary>
        /// Holds a value indicating wether the TORDENIA-SBO or ARC Multibranch AddOn is installed
        /// </summary>
        public bool UseMultipleBranches;

        /// <summary>
        /// Holds the TORDENIA ID's of branches associated to SAP whs codes
        /// </summary>
        public TordeniaDictionary<string, int> ListOfBranchBySAPWhsCode;

        /// <summary>
        /// Holds if the Continuous Stock Management is installed or not
        /// </summary>
        public bool ContinuousStockManagement;

        /// <summary>
        /// Holds the standard SAP Unit of Length inn Entry Id
        /// </summary>
        public int StandardUnitOfLength;
        
        /// <summary>
        /// Holds the standard SAP Unit of Weight in Entry Id format
        /// </summary>
        public int StandardUnitOfWeight;
        
        /// <summary>
        /// Holds the Local currency of the company. 3 letter NVARCHAR representation.
        /// </summary>
        public string LocalCurrency;

        /// <summary>
        /// Holds the value of the decimals separator
        /// </summary>
        public string DecimalsSeparator;

        /// <summary>
        /// Holds the value of the thousand separator
        /// </summary>
        public string ThousandsSeparator;

        /// <summary>
        /// Holds the value for folio numbering from admin settings
        /// </summary>
        public bool FolioNumbering;

        /// <summary>
        /// Holds the value indicating if the SPN field is hidden from Fensanix UI Screens or not
        /// </summary>
        public string SPNEnabled; 

        /// <summary>
        /// Holds the number of decimals to use with amounts
        /// </summary>
        public int TotalsDecimals;

        /// <summary>
        /// Holds the number of decimals to use with prices
        /// </summary>
        public int PriceDecimals;

        /// <summary>
        /// Holds the number of decimals to use with measurements
        /// </summary>
        public int MeasuringDecimals;

        /// <summary>
        /// Holds the number of quantities to use with prices
        /// </summary>
        public int QuantityDecimals;

        /// <summary>
        /// Holds all of the series that are marked as default in SAP
        /// </summary>
        public List<SequenceInfo> ListOfSequences;
        /// <summary>
        /// Holds the UOM that is to be displayed in the create picking list screen for a batch
        /// </summary>
        public string DisplayBatchUOM;

        /// <summary>
        /// The flag to indicate that BEAS is installed to SAP
        /// </summary>
        public bool IsBeasInstalled;

        /// <summary>
        /// The flag to indicate that BEAS is support by the WMS Addon version.
        /// </summary>
        public bool IsBeasVersionSupportedByWMS;

        /// <summary>
        /// BEAS is fully supported by these version
        /// </summary>
        public int BeasVersionNumber;

        /// <summary>
        /// Holds all of the users and their data
        /// </summary>
        public TordeniaDictionary<int, UserInfo> Users;

        /// <summary>
        /// Holds all user groups
        /// </summary>
        public TordeniaDictionary<int, string> UserGroups;

        /// <summary>
        /// The flag to indicate that the user can choose  if the return lines' cost must be the same as the original document's
        /// </summary>
        public bool SetEnableReturnCostForReturnLines;

        /// <summary>
        /// Holds the Keys( workflow name, screen title, button key) of the buttons that are to be hidden because of the customization
        /// </summary>
        public List<string> ButtonsToHide;

        /// <summary>
        /// Holds all customization items needed for the screens in the config.xml customization file
        /// </summary>
        public List<DataObjects.Customization> Customizations;

        /// <summary>
        /// User group ID (int) user ids (List<int with ID's> ) in the hased map
        /// </summary>
        public TordeniaDictionary<int, List<int>> GroupUserAssociation;

        /// <summary>
        /// "srv" and "SBO_DB" give the key "srv\SBO_DB", one entry per server and company database.
        /// </summary>
        public static string GetKey( Data.Sbo.TordeniaDbConnection connection )
        {
            return connection.ConnectionStringObject.Server + "\\" + connection.ConnectionStringObject.CompanyDB;
        }

        public static StartUpValues GetStartUpValues( Data.Sbo.TordeniaDbConnection connection )
        {
            return GetStartUpValues( GetKey( connection ) );
        }

        private static StartUpValues GetStartUpValues( string key )
        {
            StartUpValues retValue;

            // The placeholder made before any connection is moved to the real key, so values set
            // earlier in the client are kept.
            if ( Values.Keys.Any( x => x == NO_CONNECTION ) && key != NO_CONNECTION ) //..Replace the key
            {
                retValue = Values[NO_CONNECTION];
                Values.Remove( NO_CONNECTION );
                Values.Add( key, retValue );
            }
            else
            {
                if ( !Values.TryGetValue( key, out retValue ) )
                {
                    retValue = new StartUpValues();
                    Values.Add( key, retValue );
                }
            }
            return retValue;
        }

        /// <summary>
        /// Gets the first start up value available. ONLY USE THIS IN THE CLIENT!
        /// </summary>
        public static StartUpValues GetStartUpValuesForClient()
        {
            //..No actual connection was made yet, so we (don't have the company key) create a "fake" StartupValues
            if ( Values.Keys.Count == 0 )
            {
                return GetStartUpValues( NO_CONNECTION );
            }

            // The first key is used, which relies on a single entry existing in the client.
            return GetStartUpValues( Values.Keys.First() ); //..Also, this should be just a single startup value, all the content after Values is illegal.
        }

        /// <summary>
        /// Gets the ID of the series from the sequenceList depended on the Document type
        /// </summary>
        /// <param name="documentType">The document type. The possible values are from the docType column of the SNAP database</param>
        /// <param name="branchID">The branch the series belongs to</param>
        /// <returns>Default series' ID that is selected for the given document type. If the screen is not present in the dictionary then null returns</returns>
        public int? GetSequence( string documentType, int? branchID )
        {
            int? retSequence = null;
            if ( ListOfSequences != null && ListOfSequences.Count > 0 )
            {
                // A missing branch id counts as 0, so null matches a sequence with no branch as
                // well as branch 0.
                var sequences = from s in ListOfSequences where s.DocumentType == documentType && s.BranchID.GetValueOrDefault() == branchID.GetValueOrDefault() select s;

                if ( sequences.Count() > 0 )
                {
                    // SingleOrDefault throws if several sequences match the same document type and
                    // branch.
                    retSequence = sequences.Select( s => s.SequenceCode ).SingleOrDefault();
                }
            }

            return retSequence;
        }

        /// <summary>
        /// Shared across the process and not synchronised; entries are created on first lookup.
        /// </summary>
        private static TordeniaDictionary<string, StartUpValues> Values { get; set; } = new TordeniaDictionary<string, StartUpValues>();

        public string LoggedInUser { get; set; }

        public int LoggedInUserId { get; set; }

        /// <summary>
        /// set from SBO done in the connection
        /// </summary>
        public bool LoggedInUserIsSuperUser { get; set; }

        public string CreateKeyForHidingButtons(string workflowName, string titleKey, string buttonKey)
        {
            // "Picking", "Title", "Ok" give "Picking|Title|Ok".
            return string.Join("|", workflowName, titleKey, buttonKey);
        }
    }
}
