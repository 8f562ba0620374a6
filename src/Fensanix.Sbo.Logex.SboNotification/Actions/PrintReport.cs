/*
 * Prints a configured report asynchronously for a notification message, passing each key column of
 * the message as a report parameter with the same name and value. The report path and printer
 * device come from the action's parameters, and GetDefaultActions returns a template action
 * carrying those two parameter names with placeholder values. The report and printer are looked up
 * and the print is started inside a retrying transaction.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Devices;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    /// <summary>
    /// Generates and prints a crystal report (asynchronously).
    /// The report generated and the printer to use are specified in the route xml file.
    /// See PrintReport.App.config as an example.
    /// </summary>
    public class PrintReport : INotificationAction
    {
        /// <summary>
        /// Parameter names shared by GetDefaultActions and Execute, so the template and the lookup
        /// use the same keys.
        /// </summary>
        static class Definitions
        {
            public const string PARAM_REPORT_PATH = "ReportPath";
            public const string PARAM_PRINTER_DEVICE = "PrinterDevice";
        }
        #region INotificationAction Members

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns one action with '?' for object type, transaction type and printer device and
        /// 'xxx.rpt' as report path, as a starting point for configuration.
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

            // Both parameters are checked before any database work; the message text points at the
            // configuration element whose value is missing.
            Validate.IsNotNullOrEmpty(reportPath, "{App.config}/sboNotificationSettings/action[?]/parameter " + Definitions.PARAM_REPORT_PATH);
            Validate.IsNotNullOrEmpty(printerDevice, "{App.config}/sboNotificationSettings/action[?]/parameter " + Definitions.PARAM_PRINTER_DEVICE);

            Collection<ReportParameter> reportParameters = new Collection<ReportParameter>();

            // Key names are passed unchanged, so the report's parameter names must match the
            // message's key column names.
            foreach (QueueMessageKey key in msg.KeyColumns)
            {
                reportParameters.Add(new ReportParameter(key.KeyName, key.KeyValue));
            }

            TordeniaDbConnectionMgr.GI.SetConnectionSource(connStrSbo);

            using (TordeniaDbConnectionDirect directConn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
            {
                DelegateWithTordeniaDbConnection<object> delegateMethod = (conn, subParameters) =>
                {
                    TordeniaReportProvider provider = new TordeniaReportProvider(conn);
                    // The report is found by its path and the printer by its device code, both
                    // through the transaction's connection.
                    TordeniaReport report = provider.GetReportByPath(reportPath);
                    TordeniaOsePrinter printer = new TordeniaOsePrinterProvider(conn).GetBO(printerDevice);

                    new ReportPrinterDevice(conn).PrintReportASync(report, printer, null, 1, null, reportParameters);

                    return null;
                };

                directConn.InvokeMethodInTransactionWithRetries(delegateMethod);
            }
        }

        #endregion
    }
}
