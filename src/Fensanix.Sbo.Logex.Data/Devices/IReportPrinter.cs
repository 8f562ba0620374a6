using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Data;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Devices
{
    /// <summary>
    /// Interface for crystal report printing
    /// </summary>
    public interface IReportPrinter
    {
        /// <summary>
        /// These members are write-only, so an implementation must keep the values itself. All of
        /// them should be set before Print or GetReportDocument is called.
        /// </summary>
        string ConnectionString { set; }
        /// <summary>
        /// Number of copy
        /// </summary>
        int NumberOfCopies
        {
            set;
        }

        /// <summary>
        /// SAP Report to be printed
        /// </summary>
        TordeniaReport Report
        {
            set;
        }

        /// <summary>
        /// Referencnce to printer definition
        /// </summary>
        TordeniaOsePrinter Printer
        {
            set;
        }

        /// <summary>
        /// The culture that we are using for printing this report.
        /// </summary>
        CultureInfo Culture
        {
            set;
        }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        Collection<ReportParameter> Parameters { get; set; }

        /// <summary>
        /// Delegate to inform the status of the report printing process
        /// </summary>
        EventHandler<ReportPrintFinishedEventArgs> PrintReportFinishedFunction
        {
            // This handler receives a ReportPrintFinishedEventArgs with the outcome, so a failed
            // print is reported through it.
            set;
        }

        /// <summary>
        /// The data set supplies the report's data. Set it before printing.
        /// </summary>
        void SetDataSource(DataSet dataSet);

        /// <summary>
        /// Gets the Crystal Report document for printing
        /// </summary>
        ReportDocument GetReportDocument(String windowsPrinterName);

        /// <summary>
        /// Print dataset
        /// </summary>
        void Print();

        /// <summary>
        /// Print report to specific printer
        /// </summary>
        /// <param name="winPrinterName"></param>
        void Print(String winPrinterName);
    }
}
