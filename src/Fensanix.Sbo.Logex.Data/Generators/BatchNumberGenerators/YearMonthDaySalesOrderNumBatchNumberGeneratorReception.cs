/*
 * Builds reception batch numbers from a prefix, today's date as yyyyMMdd and a sales order number,
 * e.g. prefix P and order 1234 give P, the eight date digits, a hyphen and 1234. The sales order
 * number starts as a configured default and is replaced by the DocNum found through a query on the
 * purchase document when one is given. No counter is kept, so calls on the same day for the same
 * order yield the same batch number.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators {
    public class YearMonthDaySalesOrderNumBatchNumberGeneratorReception : SboProvider, IBatchNumberGeneratorReception {

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields

        #region Public Constructors
        public YearMonthDaySalesOrderNumBatchNumberGeneratorReception() : base() { }
        public YearMonthDaySalesOrderNumBatchNumberGeneratorReception(TordeniaDbConnection conn) : base() { Connection = conn; }
        #endregion Public Constructors

        #region Public Methods
        public GeneratedBatchNumberReception GenerateBatchNumberForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode) {
            GeneratedBatchNumberReception batchNumber = new GeneratedBatchNumberReception();
            batchNumber.CanBeOverwrittenByGS1BatchNumber = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGG-UGS1", true);
            batchNumber.IsUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGG-CBU", true);
            string batchNumberPrefix = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGG-PRFX");
            // Used as-is when no purchase document is given or the query finds no row.
            string salesOrderNumber = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BG-DSO-D");

            if (purchaseDocRef != null) {
                // lineNum is passed through, so the query may resolve the sales order for a single
                // purchase line.
                string purchaseDocQuery = SboCommands.GetSalesOrderDocNumFromPurchaseDocument(purchaseDocRef, lineNum, Connection.DbCultureInfo);

                using (ISboRecordset purchRes = SboRecordsetHelper.RunQuery(s_log, purchaseDocQuery, Connection)) {
                    // Only the first row is read; further rows are ignored.
                    if (!purchRes.EoF) {
                        // Read as an integer and turned back into a string, replacing the
                        // configured default.
                        salesOrderNumber = purchRes.GetTypedValue<Int32>("DocNum").ToString();
                    }
                }
            }

            // Read once so every date part in the format comes from the same moment.
            DateTime now = DateTime.Now;

            // string.Format writes a null prefix or order number as empty, so the result can start
            // with the date or end with the hyphen.
            batchNumber.BatchNumber = string.Format("{0}{1:yyyyMMdd}-{2}", batchNumberPrefix, now, salesOrderNumber);
            return batchNumber;
        }
        #endregion Public Methods

        #region Grouping
        public static class Grouping {
            public const string General = "General";
        }
        #endregion Grouping

        #region IDs
        public static class IDs {
            /// <summary>
            /// Each ExtParam constant below is this code, a dot and the unprefixed key used in
            /// GenerateBatchNumberForReception.
            /// </summary>
            public const string ExtCode = "BGR-YMDS";

            public const string ExtParamPrefix = ExtCode + ".BGG-PRFX";
            public const string ExtParamChangeByUser = ExtCode + ".BGG-CBU";
            public const string ExtParamBatchNumberFromGS1Label = ExtCode + ".BGG-UGS1";
            public const string ExtParamDefaultForSalesOrderNum = ExtCode + ".BG-DSO-D";
        }
        #endregion
    }
}
