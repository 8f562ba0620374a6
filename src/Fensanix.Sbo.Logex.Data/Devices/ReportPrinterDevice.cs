/*
 * Prints a report from the SBO layer by choosing a printer device that fits the report's format,
 * filling it with the report, printer, culture, copies, data set, parameters and the connection
 * string of this provider's connection, and then calling its Print. PrintReport runs the print on
 * the caller's thread with no finished callback. PrintReportASync starts a new thread and passes
 * the caller's callback, which then receives the result.
 */
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Licensing;
using System.Threading;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Devices
{
    /// <summary>
    /// Report printer device class
    /// </summary>
    public class ReportPrinterDevice : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public ReportPrinterDevice(TordeniaDbConnection conn) : base()
        {
            // The connection set here is what SetReportPrinterParameters turns into the printer's
            // connection string, so it must be set before any print call.
            Connection = conn;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportPrinterDevice()
        {
            
        }

        /// <summary>
        /// Print report async method
        /// </summary>
        /// <param name="report">Report to printing</param>
        /// <param name="printer">Printer as output for printing</param>
        /// <param name="cultureInfo"></param>
        /// <param name="numberOfCopies">Numbers of copy for printing</param>
        /// <param name="ds"></param>
        /// <param name="reportParameters"></param>
        /// <param name="printReportFinishedFunction"></param>
        public void PrintReportASync(TordeniaReport report, TordeniaOsePrinter printer, CultureInfo cultureInfo, int numberOfCopies, System.Data.DataSet ds,
                                     Collection<ReportParameter> reportParameters, EventHandler<ReportPrintFinishedEventArgs> printReportFinishedFunction = null)
        {
            Validate.IsNotNull(report, "TordeniaReport");
            Validate.IsNotNull(printer, "TordeniaOsePrinter");

            // Report and printer are checked before a thread is started, so null arguments fail on
            // the caller's thread.
            s_log.DebugFormat("Printing report '{0}' on printer '{1}' asynchronize.", report.InternalKey, printer.Code);
            
            //Prepare printer device for printing
            IReportPrinter reportPrinter = GetReportPrinter(report);
            // An unsupported format makes GetReportPrinter return null, and validation here throws
            // before any thread starts.
            SetReportPrinterParameters(reportPrinter, report, printer, cultureInfo, numberOfCopies, ds, reportParameters, Connection, printReportFinishedFunction);

            //Print report
            Thread printerThread = new Thread(reportPrinter.Print);
            // A thread created this way is a foreground thread, so the process keeps running until
            // the print finishes. The result arrives only through the callback.
            printerThread.Start();
        }

        /// <summary>
        /// Print report synchronize method
        /// </summary>
        /// <param name="report">Report to printing</param>
        /// <param name="printer">Printer as output for printing</param>
        /// <param name="cultureInfo"></param>
        /// <param name="numberOfCopies">Numbers of copy for printing</param>
        /// <param name="ds"></param>
        /// <param name="reportParameters"></param>
        public void PrintReport(TordeniaReport report, TordeniaOsePrinter printer, CultureInfo cultureInfo = null, int numberOfCopies = 1, DataSet ds = null, Collection<ReportParameter> reportParameters = null)
        {
            Validate.IsNotNull(report, "TordeniaReport");
            Validate.IsNotNull(printer, "TordeniaOsePrinter");

            // The defaults mean no culture parameter, one copy, no data set and no extra
            // parameters; errors come back only in the log, because no callback is passed.
            s_log.DebugFormat("Printing report '{0}' on printer '{1}' synchronize.", report.InternalKey, printer.Code);

            //Prepare printer device for printing
            IReportPrinter reportPrinter = GetReportPrinter(report);
            SetReportPrinterParameters(reportPrinter, report, printer, cultureInfo, numberOfCopies, ds, reportParameters, Connection, null);

            //Print report
            reportPrinter.Print();
        }

        /// <summary>
        /// Get report printer for prepare printing.
        /// </summary>
        /// <param name="report">Report to printing</param>
        /// <returns>Initialized report printer</returns>
        private IReportPrinter GetReportPrinter(TordeniaReport report)
        {
            IReportPrinter reportPrinter;
            // Each supported format creates a fresh device, so settings are never shared between
            // prints.
            switch (report.ReportFormat)
            {
                case TordeniaReportFormat.CrystalReports:
                    //Create Crystal printer instance
                    s_log.DebugFormat("Creating Crystal Reports Printer device for printing the report '{0}'.", report.InternalKey);
                    reportPrinter = new CrystalReportPrinter();
                    break;

                case TordeniaReportFormat.CrystalReportsBySAP:
                    s_log.DebugFormat("Creating Crystal Reports by SAP Printer device for printing the report '{0}'.", report.InternalKey);
                    reportPrinter = new CrystalReportBySAPPrinter();
                    break;
                case TordeniaReportFormat.Coresuite:
                    s_log.DebugFormat("Creating coresuite Printer device for printing the report '{0}'.", report.InternalKey);
                    // create coresuite printer instance
                    reportPrinter = new CoresuiteReportPrinter();
                    break;

                default:
                    s_log.ErrorFormat("The report '{0}' of format '{1}' can not be printed because this format is not supported.",
                                      report.InternalKey, report.ReportFormat);
                    // Returning null instead of throwing leaves the caller's validation to reject
                    // the unsupported format.
                    return null;
            }

            return reportPrinter;
        }

        private void SetReportPrinterParameters(IReportPrinter reportPrinter, TordeniaReport report, TordeniaOsePrinter printer, CultureInfo cultureInfo,
                                        int numberOfCopies, DataSet ds, Collection<ReportParameter> reportParameters,
                                        TordeniaDbConnection connection, EventHandler<ReportPrintFinishedEventArgs> printReportFinishedFunction)
        {
            Validate.IsNotNull(report, "TordeniaReport");
            Validate.IsNotNull(printer, "TordeniaOsePrinter");
            Validate.IsNotNull(reportPrinter, "IReportPrinter");

            // The connection must be non-null here. Its string is built with the view-password and
            // encrypt-passwords flags, and CrystalReportPrinter parses it back with
            // ParseStringToObject(..., true).
            reportPrinter.ConnectionString = connection.ConnectionStringObject.ToString(viewPassword: true, encryptPasswords: true);
            reportPrinter.Culture = cultureInfo;
            reportPrinter.Parameters = reportParameters;
            reportPrinter.Printer = printer;
            reportPrinter.Report = report;
            reportPrinter.PrintReportFinishedFunction = printReportFinishedFunction;

            //Set number of report copies
            reportPrinter.NumberOfCopies = numberOfCopies;
            // A null data set is passed on as is; CrystalReportPrinter then leaves the report's
            // own data source in place.
            reportPrinter.SetDataSource(ds);
        }
    }
}
