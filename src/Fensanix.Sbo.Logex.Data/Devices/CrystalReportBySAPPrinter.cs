using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing.Printing;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Globalization;
using System.Configuration;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using DB = Fensanix.Sbo.Logex.Data;
using System.IO;
using System.Data.Common;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Devices
{
	public class CrystalReportBySAPPrinter : IReportPrinter
	{
        /// <summary>
        /// Definitions class to hold the various keys and values used in this class
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Holds the name of the culture parameter
            /// </summary>
            public const string PARAM_NAME_CULTURE = "CultureInfoName";

            /// <summary>
            /// Holds the key in the application config file that contains the path where the SAP reports will be stored
            /// </summary>
            public const string SAP_REPORTS_PATH_CONFIG_KEY = "Fensanix.TempSAPReportPath";

            /// <summary>
            /// Holds the default path for the SAP reports
            /// </summary>
            public const string DEFAULT_SAP_REPORTS_PATH = @"C:\Fensanix\Reports\TempSAPReports\";
        }

		#region Private members
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cached once per process by the first successful GetReportDocument call and shared by all
        /// instances. While it is null, the database lookup is repeated on every call.
        /// </summary>
        private static string s_reportPath = null;
        /// <summary>
        /// Filled next to s_reportPath inside the HANA branch. It stays null when the query returns
        /// no row, which, unlike a missing report path, raises no error.
        /// </summary>
        private static string s_crystalReportConnectionName = null;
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

		public CrystalReportBySAPPrinter()
		{
			// One copy by default. Print passes this count to the printer settings.
			m_numberOfCopies = 1;
			m_parameters = new Collection<ReportParameter>();
		}

        #endregion

		#region Events

		protected virtual void OnPrintCompleted(ReportPrintFinishedEventArgs e)
		{
			// Calls the one handler set through PrintReportFinishedFunction. With none set, no
			// notification is sent.
			if (m_reportPrintFinishedFunction != null)
			{
				m_reportPrintFinishedFunction(this, e);
			}
		}

		#endregion

		#region IReportPrinter Members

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
			// The target is the printer's Windows name. With no printer set, the name is null,
			// which makes GetReportDocument throw, so the run is reported as a failed print.
			string printerName = m_printer == null ? null : m_printer.WindowsPrinterName;
			Print(printerName);
		}

        /// <summary>
        /// Returns the report document. 
        /// </summary>
        /// <returns></returns>
        public CrystalDecisions.CrystalReports.Engine.ReportDocument GetReportDocument(string windowsPrinterName)
        {
            #region Setting printer and report

            // The printer name, the report and the connection string are all required before any
            // database work starts.
            Validate.IsNotNull(windowsPrinterName, "WindowsPrinterName");
            Validate.IsNotNull(m_report, "ReportKey");
            Validate.IsNotNull(m_connectionString, "ConnectionString");

            //Check for HANA
            bool hana = IsHana();

            // Declared outside the try so the finally block can delete whatever temporary file was
            // written, even when loading or later steps throw.
            String tmpReportPath = null;

            //Load the sbo report
            ReportDocument reportDoc = null;
            
            try
            {
                // Get all needed connection information
                SboConnectionString objConnStr = SboConnectionString.ParseStringToObject(ConnectionString, true);

                #region Fast retrieval of the DB description and Crystal Report connection name at the very first report printing

                // Check, lock, check again: only the first successful call per process reads the
                // report path, and later calls skip that database round trip.
                if (s_reportPath == null)
                {
                    lock(this)
                    {
                        if (s_reportPath == null)
                        {
                            // RequiresNew keeps these reads out of any transaction the caller has
                            // open.
                            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                            {
                                using (var connection = TordeniaDbConnectionMgr.GetDirectConnection(objConnStr))
                                {
                                    connection.Open();
                                    var cmdProvider = new TordeniaCommandProviderInternal(connection);

                                    using (var companyRs = cmdProvider.RunQuery(SboCommands.GetQueryGetReportPath()))
                                    {
                                        s_reportPath = companyRs.EoF ? null : companyRs.GetTypedValue<string>(0);
                                        if (s_reportPath == null)
                                        {
                                            throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
                                        }
                                    }

                                    // IsHana returns true, so the connection-name query runs
                                    // whenever the path cache is filled.
                                    if (hana)
                                    {
                                        using (var bo = cmdProvider.RunQuery(SboCommands.GetQueryGetCrystalReportConnectionName()))
                                        {
                                            s_crystalReportConnectionName = bo.EoF ? null : bo.GetTypedValue<string>(0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion

                // Create temp sap report file on disk

                string sapReportsPath = ConfigurationManager.AppSettings[Definitions.SAP_REPORTS_PATH_CONFIG_KEY];

                // A missing key is logged as an error but does not stop the print. The built-in
                // default folder is used instead.
                if (sapReportsPath == null)
                {
                    s_log.ErrorFormat("The {0} key is missing from the application config file", Definitions.SAP_REPORTS_PATH_CONFIG_KEY);
                    sapReportsPath = Definitions.DEFAULT_SAP_REPORTS_PATH;
                }

                // Ensures the trailing separator so the file name can be appended directly. For
                // example, C:\Temp becomes C:\Temp\.
                if (!sapReportsPath.EndsWith(@"\"))
                {
                    sapReportsPath += @"\";
                }

				// Creates the folder and any missing parents. An existing folder is left as it is.
				Directory.CreateDirectory(sapReportsPath);

                //Construct a name for the report that shouldn't already exist on disk, think multi-user usage
                //tmpReportPath is returned so it can be deleted afterwards

                #region Get report from the database

                object tempReportObj = null;
                // The layout is read fresh from the database on every call; only the report path
                // is cached.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    using (var connection = TordeniaDbConnectionMgr.GetDirectConnection(objConnStr))
                    {
                        connection.Open();
                        // m_report.Path selects which stored layout is fetched. Only the first
                        // column of the first row is used.
                        String reportSelect = SboCommands.GetQueryGetSAPDocument(m_report.Path, CultureInfo.InvariantCulture);
                        using (var ds = SboRecordsetHelper.RunQuery(s_log, reportSelect, connection, null))
                        {
                            if (!ds.EoF)
                            {
                                tempReportObj = ds[0];
                            }
                        }
                    }
                }
            
                #endregion

                // Anything other than a byte array, including no row at all, counts as a missing
                // layout and throws SAPCrystalReportsNotFound.
                if (tempReportObj != null && tempReportObj is byte[])
                {
                    byte[] tempReportByteArr = (byte[])tempReportObj;
                    // The name is the folder, the report Path, an underscore and a 17-digit
                    // millisecond timestamp. For example, folder C:\Tmp\ and Path RCRI0001 give
                    // C:\Tmp\RCRI0001_ followed by the digits and .rpt.
                    tmpReportPath = string.Format("{0}{1}_{2}.rpt", sapReportsPath, m_report.Path, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                    File.WriteAllBytes(tmpReportPath, tempReportByteArr);
                }
                else
                {
                    throw new FensanixException(FensanixErrors.SAPCrystalReportsNotFound(s_log, m_report.Path));
                }

                reportDoc = new ReportDocument();
                string path = tmpReportPath;

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Start loading the crystal reports '{0}'.", path);
                }

                // Load reads the temporary file. The finally block deletes that file when this
                // method ends, whether it succeeds or throws.
                reportDoc.Load(path);

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Finished loading the crystal reports '{0}'.", path);
                }

                s_log.DebugFormat("Setting the SBO connection for server '{0}' and company '{1}' to the report.", objConnStr.Server, objConnStr.CompanyDB);

                // The login is set before Refresh, so the refresh runs against the server and
                // company database named in the connection string.
                SetDatabaseLogin(reportDoc, objConnStr.DbUserName, objConnStr.DbPassword, objConnStr.Server, objConnStr.CompanyDB);

                reportDoc.Refresh();

                //Sets the printer options
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Setting printer options windowsPrinterName '{0}', paperSize '{1}', paperOrientation '{2}' on the report.", windowsPrinterName, m_report.PageSizeCode, m_report.Orientation);
                }

                if (!windowsPrinterName.Contains("://"))
                {
                    reportDoc.PrintOptions.PrinterName = windowsPrinterName;
                }
                
                // Paper size and orientation come from the report record. Unknown codes fall back
                // to the Crystal defaults.
                reportDoc.PrintOptions.PaperSize = GetPaperSize(m_report.PageSizeCode);
                reportDoc.PrintOptions.PaperOrientation = GetPaperOrientation(m_report.Orientation);

                #endregion

                #region Setting the parameters

                //Sets the report params
                if (m_parameters != null)
                {
                    // Parameters the report does not define are logged and skipped, not treated as
                    // errors. Each parameter that is found gets its value added to its current
                    // values.
                    foreach (ReportParameter parameter in m_parameters)
                    {
                        // Check if the parameter exists in the report
                        ParameterField searchParam = reportDoc.ParameterFields.Find(parameter.Name, null);
                        if (searchParam == null)
                        {
                            s_log.ErrorFormat("The report with ID '{0}' and name '{1}' does not have a parameter with the name '{2}'", m_report.InternalKey, m_report.Name, parameter.Name);
                            continue;
                        }

                        if (s_log.IsDebugEnabled)
                        {
                            s_log.DebugFormat("Setting the value '{3}' on parameter '{2}' of the report with ID '{0}' and name '{1}'", m_report.InternalKey, m_report.Name, parameter.Name, parameter.Value);
                        }

                        searchParam.CurrentValues.AddValue(parameter.Value);

                        if (s_log.IsDebugEnabled)
                        {
                            s_log.DebugFormat("Setting value '{1}' on the parameter with name '{0}'.", parameter.Name, parameter.Value);
                        }
                    }
                }

                if (m_culture != null)
                {
                    // The culture is passed only when a culture was set and the report defines a
                    // parameter with this name. Otherwise it is left out without an error.
                    ParameterField cultureParam = reportDoc.ParameterFields.Find(Definitions.PARAM_NAME_CULTURE, null);
                    if (cultureParam != null)
                    {
                        // CreateSpecificCulture turns a neutral culture into a specific one, for
                        // example de into de-DE, so the report receives a region-qualified name.
                        String actualCulture = CultureInfo.CreateSpecificCulture(m_culture.Name).Name;
                        if (s_log.IsDebugEnabled)
                        {
                            s_log.DebugFormat("Setting cultureInfo name '{0}' on the parameter with name '{1}'", actualCulture, Definitions.PARAM_NAME_CULTURE);
                        }
                        cultureParam.CurrentValues.AddValue(actualCulture);
                    }
                }

                #endregion
            }
            finally
            {
                // Runs on success and on failure. A failed delete is logged and swallowed, so the
                // outcome of the load is what reaches the caller.
                if (!string.IsNullOrEmpty(tmpReportPath) && File.Exists(tmpReportPath))
                {
                    //Delete the temporary SAP report file
                    try
                    {
                        File.Delete(tmpReportPath);
                    }
                    catch (Exception ex)
                    {
                        s_log.ErrorFormat("Error deleting temp SAP report file {0}. Error: {1}", tmpReportPath, ex.ToString());
                    }
                }
            }

            return reportDoc;
        }

        /// <summary>
        /// Sets the login on the document, then applies it again to each table. The first table's
        /// connection info is copied as a template, and its database, server, user and password are
        /// replaced. The result is then applied to every table. With no tables, the loop does
        /// nothing.
        /// </summary>
        private void SetDatabaseLogin(CrystalDecisions.CrystalReports.Engine.ReportDocument reportDoc, string userName, string password, string server, string company)
        {
            reportDoc.SetDatabaseLogon(userName, password, server, company);

            ConnectionInfo connInfo = null;
            CrystalDecisions.CrystalReports.Engine.Database db = reportDoc.Database;
            if (db.Tables.Count > 0)
            {
                connInfo = new ConnectionInfo(db.Tables[0].LogOnInfo.ConnectionInfo);
            }
            else
            {
                connInfo = new ConnectionInfo();
            }

            connInfo.DatabaseName = company;
            connInfo.ServerName = server;
            connInfo.Password = password;
            connInfo.UserID = userName;

            foreach (CrystalDecisions.CrystalReports.Engine.Table table in db.Tables)
            {
                var tableLogon = table.LogOnInfo;
                tableLogon.ConnectionInfo = connInfo;
                table.ApplyLogOnInfo(tableLogon);
            }
        }

        /// <summary>
        /// Prints the report to a specific printer
        /// </summary>
        /// <param name="windowsPrinterName">The windows name of the printer</param>
        public void Print(string windowsPrinterName)
		{
			try
			{
				// The lock is type-wide: print runs from all instances of this class are
				// serialized, including the database reads and temporary file handling inside
				// GetReportDocument.
				lock (typeof(CrystalReportBySAPPrinter))
				{
                    // The document is disposed when printing ends, including when export or
                    // printing throws.
                    using (var reportDoc = GetReportDocument(windowsPrinterName))
                    {
                        s_log.DebugFormat("Start printing the report to the printer for '{0}' copies", m_numberOfCopies);
                        if (windowsPrinterName.StartsWith("pdf://")) {
                            reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, windowsPrinterName.Substring(6));
                        } else {
                            PrinterSettings p = new PrinterSettings();
                            p.PrinterName = windowsPrinterName;

                            // Copies is a short, so the count is narrowed. In the default
                            // unchecked context, values above 32767 wrap around.
                            p.Copies = (short)m_numberOfCopies;

                            // Only Landscape turns landscape on. Portrait and any other value
                            // print in portrait.
                            p.DefaultPageSettings.Landscape = (m_report.Orientation == TordeniaOrientation.Landscape);

                            reportDoc.PrintToPrinter(p, p.DefaultPageSettings, false);
                        }

                        s_log.DebugFormat("Finished printing the document.");
                    }
                }

                // The success event is raised after the lock and the document are released. If the
                // handler throws, the catch below calls it again with a failure.
                s_log.DebugFormat("Calling function that the printing is successfully finished.");

                //Call the OnPrintCompleted function to signal that the report is printed
                ReportPrintFinishedEventArgs reportPrintFinishedEventArgs = new ReportPrintFinishedEventArgs();
                reportPrintFinishedEventArgs.Successfully = true;
                reportPrintFinishedEventArgs.PrinterCode = (m_printer == null ? null : m_printer.Code);
                reportPrintFinishedEventArgs.ReportKey = m_report.InternalKey;
                reportPrintFinishedEventArgs.WindowsPrinterName = windowsPrinterName;
                this.OnPrintCompleted(reportPrintFinishedEventArgs);

                s_log.DebugFormat("The report '{0}' is printed successfully on printer '{1}' and windows printer '{2}'.", m_report.InternalKey, m_printer == null ? "" : m_printer.Code, windowsPrinterName);
			}
			catch (Exception e)
			{
				// Every exception is logged and reported through the handler with Successfully set
				// to false. Print never rethrows.
				s_log.Error(string.Format("There was an exception when printing the report '{0}' on the printer '{1}' and windows printer '{2}'",
					m_report == null ? "" : m_report.InternalKey.ToString(),
					m_printer == null ? "" : m_printer.Code,
                    windowsPrinterName), e);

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
				reportPrintFinishedEventArgs.WindowsPrinterName = windowsPrinterName;
				reportPrintFinishedEventArgs.Exception = e;

				this.OnPrintCompleted(reportPrintFinishedEventArgs);
			}
		}

		private bool IsHana()
		{
			return true;
		}
        
        /// <summary>
        /// Only the exact codes A4 and A5 are mapped. Other codes, different casing and null all
        /// give the default size.
        /// </summary>
        private static CrystalDecisions.Shared.PaperSize GetPaperSize(string paperSize)
        {
            switch (paperSize)
            {
                case "A4":
                    return CrystalDecisions.Shared.PaperSize.PaperA4;
                case "A5":
                    return CrystalDecisions.Shared.PaperSize.PaperA5;
                default:
                    return CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
            }
        }

        /// <summary>
        /// Portrait and Landscape map directly. Any other value leaves the orientation to the
        /// Crystal default.
        /// </summary>
        private static PaperOrientation GetPaperOrientation(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOrientation orientation)
        {
            switch (orientation)
            {
                case TordeniaOrientation.Portrait:
                    return PaperOrientation.Portrait;
                case TordeniaOrientation.Landscape:
                    return PaperOrientation.Landscape;
                default:
                    return PaperOrientation.DefaultPaperOrientation;
            }
        }

		#endregion
	}
}
