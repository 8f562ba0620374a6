using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    /// <summary>
    /// Report print filter on the lines of the document of the event: the report is printed when
    /// at least one line of the document has 'Y' in the line column named by the filter's
    /// parameter value (for example a user field "U_PRINT").
    /// </summary>
    public class PrintReportFilterDocumentLine : SboProvider, IPrintReportFilter
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The key is the entry of the document the event is about.
        /// </summary>
        public bool PrintReport(TordeniaPrintReportEventType eventType, Int32 key, string parameterValue)
        {
            string lineTable;

            switch (eventType)
            {
                case TordeniaPrintReportEventType.ReceptionPurchaseDeliveryNoteCreated:
                    lineTable = "PDN1";
                    break;
                case TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated:
                    lineTable = "DLN1";
                    break;
                case TordeniaPrintReportEventType.SalesOrderHasBeenAdded:
                    lineTable = "RDR1";
                    break;
                case TordeniaPrintReportEventType.SalesInvoicesAdded:
                    lineTable = "INV1";
                    break;
                default:
                    s_log.WarnFormat("The event type {0} is not supported by this report filter for key '{1}' and " +
                        "value '{2}'. Therefore the report will not be printed.", eventType, key, parameterValue);
                    return false;
            }

            if (string.IsNullOrEmpty(parameterValue))
            {
                s_log.WarnFormat("No line column given to the document line filter for event {0}. Therefore the report will not be printed.", eventType);
                return false;
            }

            string query =
                "SELECT COUNT(*) AS " + SqlCommandHelper.EscapeColumnName("Cnt") +
                " FROM " + SqlCommandHelper.EscapeTableName(lineTable) +
                " WHERE " + SqlCommandHelper.EscapeTableColumnName(lineTable, "DocEntry") + " = @docEntry" +
                " AND " + SqlCommandHelper.EscapeTableColumnName(lineTable, parameterValue.Trim()) + " = @value";
            var parameterValues = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("@docEntry", key),
                new KeyValuePair<string, object>("@value", "Y")
            };

            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection, parameterValues))
            {
                return !recordset.EoF && recordset.GetTypedValue<int>("Cnt") > 0;
            }
        }

        public bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue)
        {
            // The lines are looked up by the document entry only, which the parameter events do
            // not carry as a key.
            return false;
        }
    }
}
