using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.Devices
{
    /// <summary>
    /// After printing event argument
    /// </summary>
    public class ReportPrintFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Set by the printer before the callback is raised; on failure the report and printer
        /// fields may be left at their defaults when they were not known.
        /// </summary>
        private bool m_successfully;
        /// <summary>
        /// Stays 0 when a failure happens before a report was set.
        /// </summary>
        private int m_reportKey;
        private string m_printerCode;
        private string m_windowsPrinterName;
        private Exception m_exception;

        /// <summary>
        /// Constructor 
        /// </summary>
        public ReportPrintFinishedEventArgs()
        {
            
        }

        /// <summary>
        /// Printing report is successful
        /// </summary>
        public bool Successfully
        {
            get { return m_successfully; }
            set { m_successfully = value; }
        }

        /// <summary>
        /// Exception - if printing report is failed
        /// </summary>
        public Exception Exception
        {
            get { return m_exception; }
            set { m_exception = value; }
        }

        /// <summary>
        /// Printer for printing the report
        /// </summary>
        public string PrinterCode
        {
            get { return m_printerCode; }
            set { m_printerCode = value; }
        }

        /// <summary>
        /// Windows printer for printing the report
        /// </summary>
        public string WindowsPrinterName
        {
            get { return m_windowsPrinterName; }
            set { m_windowsPrinterName = value; }
        }

        /// <summary>
        /// Report key
        /// </summary>
        public int ReportKey
        {
            get { return m_reportKey; }
            set { m_reportKey = value; }
        }

        /// <summary>
        /// Report parameters which were passed to report.
        /// </summary>
        public Collection<ReportParameter> ReportParams { get; set; }
    }
}
