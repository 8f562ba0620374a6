/*
 * Loads a Crystal Reports file from the report folder configured in the SBO company, connects
 * every report table to the company database through an ODBC connection string, applies printer,
 * paper, data set and parameter values, and then prints the report or exports it to PDF. Callers
 * set the properties and the data set first and then call Print. GetReportDocument builds the
 * document and Print(string) uses it under a lock shared by the whole process. The report folder,
 * the Crystal connection name and the ODBC driver name are read once and kept in static fields
 * that all instances share. Print(string) reports its result, success or caught exception, through
 * the finished callback.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Microsoft.Win32;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using PaperSize = CrystalDecisions.Shared.PaperSize;

namespace Fensanix.Sbo.Logex.Data.Devices
{
    /// <summary>
    /// Crystal Report printer device class
    /// </summary>
    public class CrystalReportPrinter : IReportPrinter
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static class Definitions
        {
            /// <summary>
            /// A report that declares a parameter with this name receives the specific culture name
            /// in it; reports without it are left as they are.
            /// </summary>
            public const string PARAM_NAME_CULTURE = "CultureInfoName";

        }

        /// <summary>
        /// Prefix for every report file path, read once from the company database by
        /// GetReportDocument and shared by all instances for the life of the process.
        /// </summary>
        private static string s_reportPath;
        /// <summary>
        /// Crystal connection name read together with the report path; when it is non-empty it
        /// replaces the server from the SBO connection string.
        /// </summary>
        private static string s_crystalReportConnectionName;
        /// <summary>
        /// ODBC driver name cached by GetOdbcSqlDriverName once a matching driver has been found;
        /// later calls return it whatever isHana they pass.
        /// </summary>
        private static string s_odbcDriverName;
        private TordeniaReport m_report;
        private TordeniaOsePrinter m_printer;
        private CultureInfo m_culture;
        private Collection<ReportParameter> m_parameters;
        private int m_numberOfCopies;
        private DataSet m_dataSource;
        private string m_connectionString;
        private EventHandler<ReportPrintFinishedEventArgs> m_reportPrintFinishedFunction;


        /// <summary>
        /// Constructor
        /// </summary>
        public CrystalReportPrinter() 
        {
            // One copy by default and an empty parameter list, so Print works when the caller sets
            // neither.
            m_numberOfCopies = 1;
            m_parameters = new Collection<ReportParameter>();
        }


        /// <summary>
        /// The function that will be called when printing of report is done
        /// </summary>
        public EventHandler<ReportPrintFinishedEventArgs> PrintReportFinishedFunction
        {
            // Stored only; OnPrintCompleted invokes it and skips the call when it is null.
            set { m_reportPrintFinishedFunction = value; }
        }

        /// <summary>
        /// sbo connection string
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }


        /// <summary>
        /// Report object
        /// </summary>
        public TordeniaReport Report
        {
            get { return m_report; }
            set { m_report = value; }
        }


        /// <summary>
        /// Numbers of copy for print
        /// </summary>
        public int NumberOfCopies
        {
            get { return m_numberOfCopies; }
            set { m_numberOfCopies = value; }
        }


        /// <summary>
        /// Printer object
        /// </summary>
        public TordeniaOsePrinter Printer
        {
            set { m_printer = value; }
        }

        /// <summary>
        /// Report culture setting
        /// </summary>
        public CultureInfo Culture
        {
            set { m_culture = value; }
        }

        /// <summary>
        /// Parameters collection
        /// </summary>
        public Collection<ReportParameter> Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        /// <summary>
        /// Data set data source
        /// </summary>
        /// <param name="dataSet">Data set</param>
        public void SetDataSource(DataSet dataSet)
        {
            m_dataSource = dataSet;
        }

        /// <summary>
        /// Calls the function registered to be called after print
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPrintCompleted(ReportPrintFinishedEventArgs e)
        {
            // No callback registered (the synchronous path passes null) means the result is only
            // logged.
            if (m_reportPrintFinishedFunction != null)
            {
                m_reportPrintFinishedFunction(this, e);
            }
        }

        /// <summary>
        /// Print report
        /// </summary>
        public void Print()
        {
            // With no printer set the name is null, which fails validation in GetReportDocument;
            // Print(string) catches that and reports a failed print.
            string windowsPrinterName = (m_printer == null ? null : m_printer.WindowsPrinterName);
            Print(windowsPrinterName);
        }

        /// <summary>
        /// Is connection to HANA B1 database.
        /// </summary>
        /// <returns></returns>
        private bool IsHana()
        {
            // Returns true unconditionally, so GetReportDocument reads the Crystal connection name
            // and SetDatabaseConnection uses HANA driver names and the SERVERNODE attribute.
            return true;
        }

        /// <summary>
        /// Load and initialized crystal report document.
        /// </summary>
        /// <param name="windowsPrinterName">Printer name to set on the report</param>
        /// <returns>Initialized ReportDocument</returns>
        public ReportDocument GetReportDocument(string windowsPrinterName)
        {
            // The printer name, the report and the connection string must all be set before a
            // document can be built.
            Validate.IsNotNull(windowsPrinterName, "WindowsPrinterName");
            Validate.IsNotNull(m_report, "ReportKey");
            Validate.IsNotNull(m_connectionString, "ConnectionString");

            bool isHana = IsHana();
            // The parsed string supplies the server, the company database and the database
            // credentials used for the report tables below.
            SboConnectionString sboConnectionString = SboConnectionString.ParseStringToObject(ConnectionString, true);

            //Read main reports folder path from SBO
            if (s_reportPath == null)
            {
                // Checked again inside the lock so that only the first caller queries the
                // database. Once s_reportPath is set, later calls skip the whole block.
                lock (this)
                {
                    if (s_reportPath == null)
                    {
                        // RequiresNew keeps these reads out of any transaction the caller may
                        // already have open.
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                        {
                            //Read record from a table using ADO.NET
                            using (TordeniaDbConnectionDirect dbConnDirect = TordeniaDbConnectionMgr.GetDirectConnection(sboConnectionString))
                            {
                                dbConnDirect.Open();

                                TordeniaCommandProviderInternal cmdProvider = new TordeniaCommandProviderInternal(dbConnDirect);
                                using (ISboRecordset queryRecordset = cmdProvider.RunQuery(SboCommands.GetQueryGetReportPath()))
                                {
                                    // An empty result set leaves the path null, which is turned
                                    // into an exception, so the cache is never filled with null.
                                    s_reportPath = queryRecordset.EoF ? null : queryRecordset.GetTypedValue<string>(0);
                                    if (s_reportPath == null)
                                    {
                                        throw new FensanixException(FensanixErrors.CompanyNotFound(s_log));
                                    }
                                }

                                //Read crystal connection name for HANA
                                if (isHana)
                                {
                                    using (ISboRecordset queryRecordset = cmdProvider.RunQuery(SboCommands.GetQueryGetCrystalReportConnectionName()))
                                    {
                                        // May stay null; SetDatabaseConnection then receives the
                                        // server from the connection string.
                                        s_crystalReportConnectionName = queryRecordset.EoF ? null : queryRecordset.GetTypedValue<string>(0);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Load Report
            ReportDocument rptDoc = new ReportDocument();
            // Plain concatenation, so the stored folder must end with a separator if the report
            // path does not begin with one.
            string rptFileName = s_reportPath + m_report.Path;

            s_log.DebugFormat("Start loading the crystal reports '{0}'.", rptFileName);
            rptDoc.Load(rptFileName);
            s_log.DebugFormat("Finished loading the crystal reports '{0}'.", rptFileName);

            s_log.DebugFormat("Setting the SBO connection to server '{0}' and company database '{1}' on the report.",
                              sboConnectionString.Server, sboConnectionString.CompanyDB);
            string crystalCompanyDbName = sboConnectionString.CompanyDB;
            // The schema passed on is the company database name; on HANA a non-empty Crystal
            // connection name replaces the server.
            SetDatabaseConnection(rptDoc, sboConnectionString.DbUserName, sboConnectionString.DbPassword,
                                  isHana && !string.IsNullOrEmpty(s_crystalReportConnectionName) ? s_crystalReportConnectionName : sboConnectionString.Server,
                                  crystalCompanyDbName, isHana);

            s_log.DebugFormat("Setting printer options windowsPrinterName '{0}', paperSize '{1}', paperOrientation '{2}' on the report.",
                              windowsPrinterName, m_report.PageSizeCode, m_report.Orientation);
            if (!windowsPrinterName.Contains("://"))
            {
                rptDoc.PrintOptions.PrinterName = windowsPrinterName;
            }
            // The page size code and the orientation are mapped through the helpers below; unknown
            // values fall back to the Crystal defaults.
            rptDoc.PrintOptions.PaperSize = GetPaperSize(m_report.PageSizeCode);
            rptDoc.PrintOptions.PaperOrientation = GetPaperOrientation(m_report.Orientation);

            //Set DataSource
            if (m_dataSource != null)
            {
                s_log.DebugFormat("Setting dataSource on the report.");
                rptDoc.SetDataSource(m_dataSource);

                // Subreports get the same data set as the main report so that their tables resolve
                // against it.
                foreach (ReportDocument subRptDoc in rptDoc.Subreports)
                {
                    subRptDoc.SetDataSource(m_dataSource);
                }
            }
            

            //Add Parameters
            if (m_parameters != null)
            {
                foreach (ReportParameter oseParam in m_parameters)
                {
                    // Parameters are matched by name only. A name the report does not declare is
                    // logged as an error and skipped, and the other parameters are still applied.
                    ParameterField crParam = rptDoc.ParameterFields.Find(oseParam.Name, null);
                    if (crParam == null)
                    {
                        s_log.ErrorFormat("The report with ID '{0}' and name '{1}' does not have a parameter with the name '{2}'",
                                          m_report.InternalKey, m_report.Name, oseParam.Name);
                        continue;
                    }

                    if (s_log.IsDebugEnabled)
                    {
                        s_log.DebugFormat("Setting the value '{3}' on parameter '{2}' of the report with ID '{0}' and name '{1}'",
                                          m_report.InternalKey, m_report.Name, oseParam.Name, oseParam.Value);
                    }
                    // AddValue appends to the parameter's current values, so the same name given
                    // twice in the collection adds two values.
                    crParam.CurrentValues.AddValue(oseParam.Value);
                    s_log.DebugFormat("Setting value '{1}' on the parameter with name '{0}'.", oseParam.Name, oseParam.Value);
                }
            }

            //Add report culture setting as a parameter
            if (m_culture != null)
            {
                ParameterField crParam = rptDoc.ParameterFields.Find(Definitions.PARAM_NAME_CULTURE, null);
                if (crParam != null)
                {
                    // Turns a neutral culture into a specific one before it is passed on, e.g.
                    // "de" becomes "de-DE"; an already specific name is kept.
                    string cultureName = CultureInfo.CreateSpecificCulture(m_culture.Name).Name;
                    s_log.DebugFormat("Setting cultureInfo name '{0}' on the parameter with name '{1}'", cultureName, Definitions.PARAM_NAME_CULTURE);
                    crParam.CurrentValues.AddValue(cultureName);
                }
            }
            return rptDoc;
        }

        /// <summary>
        /// Set data base connection on the report for all included tables.
        /// </summary>
        /// <param name="reportDoc">Loaded report document</param>
        /// <param name="userName">DB user name</param>
        /// <param name="userPwd">DB user password</param>
        /// <param name="dbServer">DB server name</param>
        /// <param name="dbSchema">DB schema</param>
        /// <param name="isHana">Is Hana DB</param>
        private void SetDatabaseConnection(ReportDocument reportDoc, string userName, string userPwd, string dbServer, 
                                           string dbSchema, bool isHana)
        {
            try
            {
                // If no matching driver is installed the name is null and StartsWith throws. The
                // catch below logs it and the tables keep their stored logon info.
                string odbcSqlDriverName = GetOdbcSqlDriverName(isHana);
                string serverNameOdbc = dbServer;
                // HANA drivers whose name starts with HDBODBC take CURRENTSCHEMA for the schema;
                // every other driver, including B1CRHPROXY, takes DATABASE.
                string schemaAttributeName =
                    odbcSqlDriverName.StartsWith("HDBODBC", StringComparison.OrdinalIgnoreCase) ?
                        "CURRENTSCHEMA" : "DATABASE";
                var databaseName = "";

                string driverName = "{" + odbcSqlDriverName + "}";
                string serverAttributeName = isHana ? "SERVERNODE" : "SERVER";

                // A server of the form "tenant@host:port" is split. For example "NDB@hana1:30013"
                // gives server "hana1:30013" and ";DATABASENAME=NDB", while a server without "@"
                // is used as it is.
                int serverSeparatorIndex = dbServer.IndexOf("@", StringComparison.InvariantCulture);
                if (serverSeparatorIndex != -1 && dbServer.Length > serverSeparatorIndex)
                {
                    serverNameOdbc = dbServer.Substring(serverSeparatorIndex + 1);
                    var serverName = dbServer.Substring(0, serverSeparatorIndex);
                    if (!string.IsNullOrEmpty(serverName))
                    {
                        databaseName = ";DATABASENAME=" + serverName;
                    }
                }

                // Example with the split above and driver HDBODBC:
                // "DRIVER={HDBODBC};SERVERNODE=hana1:30013;CURRENTSCHEMA=SBODEMO;DATABASENAME=NDB".
                var conString = "DRIVER=" + driverName + ";" + serverAttributeName + "=" + serverNameOdbc + ";" + schemaAttributeName + "=" + dbSchema + databaseName;

                ConnectionInfo connectionInfo = new ConnectionInfo();
                connectionInfo.DatabaseName = dbSchema;
                connectionInfo.ServerName = dbServer;
                connectionInfo.Password = userPwd;
                connectionInfo.UserID = userName;
                connectionInfo.IntegratedSecurity = false;
                // Clearing the logon properties and attributes removes any connection data stored
                // in the report before the ODBC attributes are added.
                connectionInfo.LogonProperties.Clear();
                connectionInfo.Attributes.Collection.Clear();
                // Add connection attributes for the ODBC dynamic loading
                DbConnectionAttributes dbConnectionAttributes = new DbConnectionAttributes();
                // Crystal loads its ODBC database DLL and connects with the assembled string; the
                // nested attribute collection is added under QE_LogonProperties.
                dbConnectionAttributes.Collection.Add(new NameValuePair2("Database DLL", "crdb_odbc.dll"));
                dbConnectionAttributes.Collection.Add(new NameValuePair2("Connection String", conString));
                connectionInfo.Attributes.Collection.Add(new NameValuePair2("QE_LogonProperties", dbConnectionAttributes));

                // Each table of the main report gets the same ConnectionInfo through
                // ApplyLogOnInfo; subreport tables are not visited here.
                foreach (CrystalDecisions.CrystalReports.Engine.Table crReportTable in reportDoc.Database.Tables)
                {
                    TableLogOnInfo crTLInfo = crReportTable.LogOnInfo;
                    crTLInfo.ConnectionInfo = connectionInfo;
                    crReportTable.ApplyLogOnInfo(crTLInfo);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so loading continues and any connection
                // problem shows up when the report is printed or exported.
                s_log.Error(string.Format("There was an exception when set the report '{0}' connection.", (m_report == null ? "" : m_report.InternalKey.ToString())), ex);
            }
        }

        /// <summary>
        /// Print report on specified printer.
        /// </summary>
        /// <param name="windowsPrinterName">Printer name to set on the report</param>
        public void Print(string windowsPrinterName)
        {
            try
            {
                //Print to printer
                lock (typeof(CrystalReportPrinter))
                {
                    // The whole build and print happens inside a lock on the type, so prints from
                    // all instances and threads in the process run one at a time.
                    using (ReportDocument reportDoc = GetReportDocument(windowsPrinterName))
                    {
                        s_log.DebugFormat("Start printing the report to the printer for '{0}' copies", m_numberOfCopies);
                        //printing of the PDF
                        if (windowsPrinterName.StartsWith("pdf://"))
                        {
                            reportDoc.ExportToDisk(ExportFormatType.PortableDocFormat, windowsPrinterName.Substring(6));
                        }
                        else
                        {
                            //re-sizing the pages to settings and landscape to settings
                            PrinterSettings printerSettings = new PrinterSettings();
                            printerSettings.PrinterName = windowsPrinterName;
                            // Copies are cast to short; the landscape flag set next goes on the
                            // printer's default page settings, which are passed along with the
                            // settings.
                            printerSettings.Copies = (short)m_numberOfCopies;
                            // set landscape / portrait orientation on the default page settings of the printer
                            printerSettings.DefaultPageSettings.Landscape = m_report.Orientation == TordeniaOrientation.Landscape;
                            reportDoc.PrintToPrinter(printerSettings, printerSettings.DefaultPageSettings, false);
                        }

                        s_log.DebugFormat("Finished printing the document.");
                    }
                }

                s_log.DebugFormat("Calling function that the printing is successfully finished.");
                //Call after printing function
                ReportPrintFinishedEventArgs args = new ReportPrintFinishedEventArgs();
                args.Successfully = true;
                args.PrinterCode = m_printer == null ? null : m_printer.Code;
                args.ReportKey = m_report.InternalKey;
                args.WindowsPrinterName = windowsPrinterName;
                // The success result carries the parameter list used; the failure result below
                // leaves it unset.
                args.ReportParams = m_parameters;
                OnPrintCompleted(args);

                s_log.DebugFormat("The report '{0}' is printed successfully on printer '{1}' and windows printer '{2}'.", m_report.InternalKey, 
                                  m_printer == null ? "" : m_printer.Code, windowsPrinterName);
            }
            catch (Exception ex)
            {
                s_log.Error(string.Format("There was an exception when printing the report '{0}' on the printer '{1}' and windows printer '{2}'", (m_report == null ? "" : m_report.InternalKey.ToString()), (m_printer == null ? "" : m_printer.Code), windowsPrinterName), ex);

                //Call after finished function with failed value
                ReportPrintFinishedEventArgs args = new ReportPrintFinishedEventArgs();
                // Printer code and report key are filled only when set, since the failure may come
                // from their being missing.
                args.Successfully = false;

                if (m_printer != null)
                    args.PrinterCode = m_printer.Code;

                if (m_report != null)
                    args.ReportKey = m_report.InternalKey;

                args.WindowsPrinterName = windowsPrinterName;
                args.Exception = ex;
                OnPrintCompleted(args);
            }
        }


        /// <summary>
        /// Convert page size code to Crystal Reports PaperSize
        /// </summary>
        /// <param name="paperSize">Source page size code</param>
        /// <returns>Converted CrystalDecisions.Shared.PaperSize</returns>
        private static PaperSize GetPaperSize(string paperSize)
        {
            // Only "A4" and "A5" are mapped; any other code, including null, gives the Crystal
            // default paper size.
            switch (paperSize)
            {
                case "A4":
                    return PaperSize.PaperA4;
                case "A5":
                    return PaperSize.PaperA5;
                default:
                    return PaperSize.DefaultPaperSize;
            }
        }


        /// <summary>
        /// Convert TordeniaOrientation to Crystal Reports PaperOrientation
        /// </summary>
        /// <param name="orientation">Source TordeniaOrientation</param>
        /// <returns>Converted CrystalDecisions.Shared.PaperOrientation</returns>
        private static PaperOrientation GetPaperOrientation(TordeniaOrientation orientation)
        {
            // Any orientation value other than Portrait or Landscape falls back to the Crystal
            // default.
            switch(orientation)
            {
                case TordeniaOrientation.Portrait:
                    return PaperOrientation.Portrait;
                case TordeniaOrientation.Landscape:
                    return PaperOrientation.Landscape;
                default:
                    return PaperOrientation.DefaultPaperOrientation;
            }
        }


        /// <summary>
        /// Returns the names of the installed ODBC drivers, or null when the registry key does not
        /// exist.
        /// </summary>
        public static string[] GetOdbcDriverNames()
        {
            string[] result = null;
            using (RegistryKey hklm = Registry.LocalMachine)
            {
                // A 64-bit process (8-byte pointers) reads the native key, and a 32-bit process
                // reads the WOW6432Node path explicitly.
                string subKey = (IntPtr.Size == 8)
                    ? @"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers"
                    : @"SOFTWARE\WOW6432Node\ODBC\ODBCINST.INI\ODBC Drivers";

                using (RegistryKey odbcDrivers = hklm.OpenSubKey(subKey))
                {
                    if (odbcDrivers != null)
                    {
                        // The value names under "ODBC Drivers" are the driver names, e.g.
                        // "HDBODBC" or "SQL Server".
                        result = odbcDrivers.GetValueNames();
                    }
                }
            }
            return result;
        }
        public static string GetOdbcSqlDriverName(bool isHana)
        {
            // The lookup repeats on each call until a driver has been found, because a failed
            // lookup leaves the cache null.
            if (s_odbcDriverName == null)
            {
                List<string> driverNames;
                // Candidates are listed in order of preference; the HANA names depend on the
                // process bitness, so they match the drivers that process can load.
                if (isHana)
                {
                    if (IntPtr.Size == 8)
                    {
                        driverNames = new List<string> {"B1CRHPROXY", "HDBODBC"};
                    }
                    else
                    {
                        driverNames = new List<string> {"B1CRHPROXY32", "HDBODBC32"};
                    }
                }
                else
                {
                    driverNames = new List<string>
                    {
                        "SQL Server Native Client 11.0",
                        "SQL Server Native Client 10.0",
                        "SQL Server Native Client 9.0",
                        "SQL Server"
                    };
                }
                string[] provider = GetOdbcDriverNames();
                if (provider != null)
                {
                    // Intersect keeps the order of the candidate list, so the first preferred name
                    // that is installed wins. If the registry has "HDBODBC" and "B1CRHPROXY", the
                    // result is "B1CRHPROXY".
                    s_odbcDriverName = driverNames
                        .Intersect(provider)
                        .FirstOrDefault();
                }
            }
            return s_odbcDriverName;
        }
    }
}
