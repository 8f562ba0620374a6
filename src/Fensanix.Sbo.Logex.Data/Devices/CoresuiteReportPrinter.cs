/*
 * Prints a report by writing XML print-job files into a folder read from the company database,
 * instead of rendering the report itself. Callers set Report, Printer, Parameters, NumberOfCopies
 * and ConnectionString, then call Print. Print first calls SetVariables, which queries two paths
 * on its first successful run and keeps them in static fields shared by every instance. It then
 * builds one job document holding the layout, form type, print definition, printer code and
 * document entry, and saves it once per copy under a timestamped name. Success or failure goes to
 * the single handler set through PrintReportFinishedFunction rather than being thrown.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Reflection;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Devices
{
	public class CoresuiteReportPrinter : IReportPrinter
	{
		#region Private members
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cached for the whole process once SetVariables has loaded it. In this class it is read
        /// only by the null checks that decide whether the lookup must still run.
        /// </summary>
        private static string s_reportPath = null;
        /// <summary>
        /// Folder that receives the job files, read from the company database and shared by all
        /// instances. Print adds a backslash when the stored value lacks one.
        /// </summary>
        private static string s_coresuiteReportPath = null;
        private TordeniaReport m_report;
		private TordeniaOsePrinter m_printer;
		private CultureInfo m_culture;
		private Collection<ReportParameter> m_parameters;
		private int m_numberOfCopies;
		private DataSet m_dataSource;
        private String m_connectionString;
		private EventHandler<ReportPrintFinishedEventArgs> m_reportPrintFinishedFunction;
        #endregion

        #region Constructors

		public CoresuiteReportPrinter()
		{
			// One copy by default, so Print writes a single job file unless NumberOfCopies is
			// changed.
			m_numberOfCopies = 1;
			m_parameters = new Collection<ReportParameter>();
		}

        #endregion

		#region Events

		/// <summary>
		/// Invokes the one handler stored by PrintReportFinishedFunction, if any. With no handler
		/// set, the result of Print shows only in the log.
		/// </summary>
		protected virtual void OnPrintCompleted(ReportPrintFinishedEventArgs e)
		{
			if (m_reportPrintFinishedFunction != null)
			{
				m_reportPrintFinishedFunction(this, e);
			}
		}

		#endregion

		#region IReportPrinter Members

		/// <summary>
		/// Write-only. Assigning replaces any earlier handler instead of adding to it, and null
		/// turns notification off.
		/// </summary>
		public EventHandler<ReportPrintFinishedEventArgs> PrintReportFinishedFunction
		{
			set { m_reportPrintFinishedFunction = value; }
		}


        public String ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

		public TordeniaReport Report
		{
			get { return m_report; }
			set { m_report = value; }
		}

		public int NumberOfCopies
		{
			get { return m_numberOfCopies; }
			set { m_numberOfCopies = value; }
		}

		public TordeniaOsePrinter Printer
		{
			set { this.m_printer = value; }
		}

		public CultureInfo Culture
		{
			set { this.m_culture = value; }
		}

		public Collection<ReportParameter> Parameters
		{
			get { return m_parameters; }
			set { m_parameters = value; }
		}

        public void SetDataSource(DataSet dataSet)
        {
            m_dataSource = dataSet;
        }

		public void Print()
		{
			// The XML job carries the printer's code, not its Windows name. With no printer set,
			// the code passed on is null.
			string printerCode = m_printer == null ? null : m_printer.Code;
			Print(printerCode);
		}

		public void Print(string printerCode)
		{
			try
			{
                // The lock is on the type, so print runs from every instance of this class are
                // serialized, including the path lookup and the naming of job files.
                lock (typeof(CoresuiteReportPrinter))
                {
                    // Must run before the file loop, which needs s_coresuiteReportPath. If the
                    // lookup throws, no file is written and the catch reports failure.
                    SetVariables();

                    // Create XML document
                    XmlDocument xmlDocument = new XmlDocument();

                    // Root
                    XmlElement xmlJob = xmlDocument.CreateElement("job");
                    xmlDocument.AppendChild(xmlJob);

                    // Report type
                    XmlElement xmlJobType = xmlDocument.CreateElement("type");
                    xmlJob.AppendChild(xmlJobType);
                    xmlJobType.SetAttribute("mode", "Print");
                    // layoutid is left out when LayoutID is null or empty, while formtype is
                    // always written.
                    if (!string.IsNullOrEmpty(m_report.LayoutID))
                    {
                        xmlJobType.SetAttribute("layoutid", m_report.LayoutID);
                    }
                    xmlJobType.SetAttribute("formtype", m_report.FormType);

                    // Paramsets
                    XmlElement xmlParamsets = xmlDocument.CreateElement("paramsets");
                    xmlJob.AppendChild(xmlParamsets);

                    // Paramset
                    XmlElement xmlParamset = xmlDocument.CreateElement("paramset");
                    xmlParamsets.AppendChild(xmlParamset);

                    // Params
                    XmlElement xmlParams = xmlDocument.CreateElement("params");
                    xmlParamset.AppendChild(xmlParams);

                    // Adding Params
                    XmlElement xmlParam = null;

                    // First of all the printdef parameter
                    xmlParam = xmlDocument.CreateElement("param");
                    xmlParams.AppendChild(xmlParam);
                    xmlParam.SetAttribute("key", "PrintDef");
                    xmlParam.SetAttribute("value", m_report.PrintDef);

                    // Printer
                    xmlParam = xmlDocument.CreateElement("param");
                    xmlParams.AppendChild(xmlParam);
                    xmlParam.SetAttribute("key", "Printer");
                    xmlParam.SetAttribute("value", printerCode);

                    // Document entry taken from the first report parameter
                    xmlParam = xmlDocument.CreateElement("param");
                    xmlParams.AppendChild(xmlParam);
                    xmlParam.SetAttribute("key", "DocEntry");
                    // Parameters must hold at least one entry: an empty collection makes this
                    // index throw, which lands in the catch and is reported as a failed print. Any
                    // further parameters are not written to the job.
                    xmlParam.SetAttribute("value", Convert.ToString(m_parameters[0].Value));

                    // Save the XML file
                    for (int i = 0; i < m_numberOfCopies; i++)
                    {
                        // A name that already exists is generated again, so files written within the
                        // same millisecond do not overwrite each other. The writer is not disposed if Save
                        // throws.
                        string fileName;
                        do
                        {
                            // The name is the folder, a backslash only if the folder lacks one,
                            // then PRINT_ and a 17-digit local timestamp down to milliseconds,
                            // then .XML. For example, folder D:\Jobs becomes D:\Jobs\PRINT_
                            // followed by those digits.
                            fileName = s_coresuiteReportPath + (s_coresuiteReportPath.EndsWith(@"\") ? "" : @"\") + "PRINT_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".XML";
                        } while (File.Exists(fileName));
                        XmlTextWriter printXml = new XmlTextWriter(fileName, Encoding.UTF8);
                        xmlDocument.Save(printXml);
                        printXml.Flush();
                        printXml.Close();
                    }
                }

				// Raised after the lock is released. If the handler throws here, the catch below
				// calls the handler a second time, now with a failure.
				s_log.DebugFormat("Calling function that the printing is successfully finished.");

				//Call the OnPrintCompleted function to signal that the report is printed
				ReportPrintFinishedEventArgs reportPrintFinishedEventArgs = new ReportPrintFinishedEventArgs();
				reportPrintFinishedEventArgs.Successfully = true;
				reportPrintFinishedEventArgs.PrinterCode = (m_printer == null ? null : m_printer.Code);
				reportPrintFinishedEventArgs.ReportKey = m_report.InternalKey;
                reportPrintFinishedEventArgs.WindowsPrinterName = (m_printer == null ? null : m_printer.WindowsPrinterName);
				this.OnPrintCompleted(reportPrintFinishedEventArgs);

                s_log.DebugFormat("The report '{0}' is printed successfully on printer '{1}' and windows printer '{2}'.", m_report.InternalKey, m_printer == null ? "" : m_printer.Code, m_printer == null ? "" : m_printer.WindowsPrinterName);
			}
			catch (Exception e)
			{
                // Every exception is logged and turned into a failure notification, whether it
                // comes from the path lookup, the XML building, the file writing or the success
                // handler. Nothing is rethrown to the caller. The null checks keep this path
                // working when Report or Printer was never set.
                s_log.Error(string.Format("There was an exception when printing the report '{0}' on the printer '{1}' and windows printer '{2}'",
					m_report == null ? "" : m_report.InternalKey.ToString(),
					m_printer == null ? "" : m_printer.Code,
                    m_printer == null ? "" : m_printer.WindowsPrinterName), e);

				//Call the OnPrintCompleted function to signal that the report is not printed
				ReportPrintFinishedEventArgs reportPrintFinishedEventArgs = new ReportPrintFinishedEventArgs();
				reportPrintFinishedEventArgs.Successfully = false;
				if (m_printer != null)
				{
					reportPrintFinishedEventArgs.PrinterCode = m_printer.Code;
				}
				if (m_report != null)
				{
					reportPrintFinishedEventArgs.ReportKey = m_report.InternalKey;
				}
                reportPrintFinishedEventArgs.WindowsPrinterName = (m_printer == null ? null : m_printer.WindowsPrinterName);
				reportPrintFinishedEventArgs.Exception = e;
				this.OnPrintCompleted(reportPrintFinishedEventArgs);
			}
		}

        /// <summary>
        /// Loads both folder paths from the company database with a check, a lock and a second
        /// check. Once both are cached, later calls skip the database entirely. Both values must be
        /// found: if either query returns no row, CompanyNotFound is thrown.
        /// </summary>
        private void SetVariables()
        {
            // Both paths are tested. So if an earlier call stored the first path but failed on the
            // second, both queries run again next time.
            if (s_reportPath == null || s_coresuiteReportPath == null)
            {
                lock (this)
                {
                    if (s_reportPath == null || s_coresuiteReportPath == null)
                    {
                        // Get all needed connection information
                        SboConnectionString objConnStr = SboConnectionString.ParseStringToObject(ConnectionString, true);
                        using (var connection = TordeniaDbConnectionMgr.GetDirectConnection(objConnStr))
                        {
                            connection.Open();
                            var cmdProvider = new TordeniaCommandProviderInternal(connection);

                            using (var companyRs = cmdProvider.RunQuery(SboCommands.GetQueryGetReportPath()))
                            {
                                // EoF means the query returned no row. The path is then null and
                                // the lookup fails.
                                s_reportPath = companyRs.EoF ? null : companyRs.GetTypedValue<string>(0);
                                if (s_reportPath == null)
                                {
                                    throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
                                }
                            }

                            using (var bo = cmdProvider.RunQuery(SboCommands.GetQueryGetCoresuiteReportPath()))
                            {
                                s_coresuiteReportPath = bo.EoF ? null : bo.GetTypedValue<string>(0);
                                if (s_coresuiteReportPath == null)
                                {
                                    throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
                                }
                            }
                        }
                    }
                }
            }
        }

        public CrystalDecisions.CrystalReports.Engine.ReportDocument GetReportDocument(string windowsPrinterName)
        {
            // Always throws, so callers cannot get a ReportDocument from this implementation.
            throw new NotSupportedException("Coresuite reports are printed through XML print jobs and have no report document.");
        }

		#endregion

	}


}
