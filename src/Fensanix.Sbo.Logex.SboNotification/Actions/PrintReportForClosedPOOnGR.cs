/*
 * Reprints a report for each purchase order that a goods receipt has closed. Execute requires
 * exactly one key column, takes its value as the receipt's DocEntry and, inside a retrying
 * transaction, queries the distinct closed purchase orders that the receipt's lines were based on.
 * Each one is printed asynchronously with its DocEntry as the only report parameter.
 * GetDefaultActions returns the configuration template with the two parameter names.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Devices;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    /// <summary>
    /// Generates and prints a crystal report (asynchronously).
    /// When a goods receipt is added, it checks if any of the POs were closed (only in case of being added) and reprints all the GRPO-close reports related to the POs.
    /// The report generated and the printer to use are specified in the route xml file.
    /// See PrintReport.App.config as an example.
    /// </summary>
    public class PrintReportForClosedPOOnGR : INotificationAction
    {
        /// <summary>
        /// Names of the two action parameters, used both by the template and by Execute.
        /// </summary>
        static class Definitions
        {
            public const string PARAM_REPORT_PATH = "ReportPath";
            public const string PARAM_PRINTER_DEVICE = "PrinterDevice";
        }
        #region INotificationAction Members

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Template action with placeholders: '?' for object type, transaction type and printer
        /// device, 'xxx.rpt' for the report path.
        /// </summary>
        public static NotificationAction[] GetDefaultActions()
        {
            NotificationAction[] defaultActions = new NotificationAction[1];

            // Init IDENT element
            defaultActions[0] = new NotificationAction();
            defaultActions[0].ObjectType = "?";
            defaultActions[0].TransactionType = "?";

            // Init "PARAMETERS" element
            defaultActions[0].Parameters = new NotificationActionParameter[2];
            defaultActions[0].Parameters[0] = new NotificationActionParameter();
            defaultActions[0].Parameters[1] = new NotificationActionParameter();

            defaultActions[0].Parameters[0].Name = Definitions.PARAM_REPORT_PATH;
            defaultActions[0].Parameters[0].Value = "xxx.rpt";

            defaultActions[0].Parameters[1].Name = Definitions.PARAM_PRINTER_DEVICE;
            defaultActions[0].Parameters[1].Value = "?";

            return defaultActions;

        }

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            string reportPath = action.GetParameterValue(Definitions.PARAM_REPORT_PATH);
            string printerDevice = action.GetParameterValue(Definitions.PARAM_PRINTER_DEVICE);

            Validate.IsNotNullOrEmpty(reportPath, "{App.config}/sboNotificationSettings/action[?]/parameter " + Definitions.PARAM_REPORT_PATH);
            Validate.IsNotNullOrEmpty(printerDevice, "{App.config}/sboNotificationSettings/action[?]/parameter " + Definitions.PARAM_PRINTER_DEVICE);
            // Exactly one key column is expected; its value is read below as the goods receipt
            // DocEntry.
            Validate.IsEqual(msg.KeyColumns.Length, "KeyColumns.Length", 1);

            TordeniaDbConnectionMgr.GI.SetConnectionSource(connStrSbo);

            using (TordeniaDbConnectionDirect directConn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
            {
                DelegateWithTordeniaDbConnection<object> delegateMethod = (conn, subParameters) =>
                {
                    string grpoDocEntry = msg.KeyColumns[0].KeyValue;

                    // The join matches each receipt line's base entry to a purchase order and
                    // requires OPOR.ObjType to equal the line's BaseType, so only lines based on
                    // purchase orders count; DISTINCT yields each closed order once even when
                    // several lines point to it.
                    string queryPos = $"SELECT DISTINCT OPOR.DocEntry FROM PDN1 INNER JOIN OPOR ON PDN1.BaseEntry = OPOR.DocEntry AND OPOR.ObjType = PDN1.BaseType WHERE PDN1.DocEntry = {SqlCommandHelper.EscapeColumnValue(grpoDocEntry)} AND OPOR.DocStatus = 'C'";

                    TordeniaCommandProviderInternal providerInternal = new TordeniaCommandProviderInternal(conn);
                    Foundation.Data.Sbo.BusinessObjects.ISboRecordset rs = providerInternal.RunQuery(queryPos);
                    // With no closed purchase order, the report and printer are never looked up
                    // and nothing is printed.
                    if (rs.RecordCount < 1)
                    {
                        return null;
                    }
                    
                    // Only the single column rs[0] is read, as the purchase order DocEntry.
                    Validate.IsEqual(rs.FieldCount, "view.FieldCount", 1);
                    
                    TordeniaReportProvider provider = new TordeniaReportProvider(conn);
                    TordeniaReport report = provider.GetReportByPath(reportPath);
                    TordeniaOsePrinter printer = new TordeniaOsePrinterProvider(conn).GetBO(printerDevice);

                    ReportPrinterDevice reportPrinterDevice = new ReportPrinterDevice(conn);
                    rs.MoveFirst();
                    // Each row is one closed purchase order; a failing print is logged and the
                    // loop moves on, so one failed order does not stop the others from printing.
                    while (!rs.EoF)
                    {
                        try
                        {
                            s_log.DebugFormat("DocEntry", rs[0]);

                            Collection<ReportParameter> reportParameters = new Collection<ReportParameter>();

                            reportParameters.Add(new ReportParameter("DocEntry", rs[0]));

                            reportPrinterDevice.PrintReportASync(report, printer, null, 1, null, reportParameters);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error($"Failed to print report '{reportPath}' with DocEntry '{rs[0]}'", ex);
                        }
                        rs.MoveNext();
                    }

                    return null;
                };

                directConn.InvokeMethodInTransactionWithRetries(delegateMethod);
            }
        }

        #endregion
    }
}
