/*
 * Rewrites the database connection stored in Crystal Reports files so that it points at a HANA
 * server through a chosen ODBC driver, for either a 32-bit or a 64-bit setup. For each report in a
 * dictionary, ReportSetting first copies the file out of the 32-bit folder into a target folder.
 * It then loads the report from the folder it edits, gives every table one shared connection built
 * from the settings, and saves the file in place. The outcome of each report is written back into
 * its ReportSettingWithResult entry. Progress text goes to subscribers of the two events, or to
 * the console when none is attached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.HanaReportSettingTool
{
    public class TordeniaHanaReportSettingProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Event for information of plus actions
        /// </summary>
        public event EventHandler<StringFormatEventArgs> ConsoleWriteLineEvent;

        /// <summary>
        /// Event for information of plus actions
        /// </summary>
        public event EventHandler<StringFormatEventArgs> ConsoleWriteEvent;

        /// <summary>
        /// Provides functionality to change the crystal report settings for 32bit and 64bit...
        /// </summary>
        public void ReportSetting(ProgramSettings prgSettings,
            TordeniaDictionary<string, ReportSettingWithResult> rptFileList, bool mode64)
        {
            // Processing stops at the first report that fails, because SetOneReport throws.
            // Entries after it keep whatever ActionResult they already had.
            foreach (KeyValuePair<string, ReportSettingWithResult> pair in rptFileList)
            {
                ConsoleWriteLine("***");

                var rptFileName = pair.Key;
                if (mode64)
                {
                    // In 64-bit mode the 32-bit original stays untouched, and the copy placed in
                    // the 64-bit folder is the file that gets edited.
                    RenameRptFile(prgSettings.FolderOfReportFiles32, prgSettings.FolderOfReportFiles64, rptFileName);
                    SetOneReport(prgSettings.OdbcDriver64, prgSettings.DbServer, prgSettings.FolderOfReportFiles64,
                        rptFileName, pair.Value);
                }
                else
                {
                    // In 32-bit mode the copy acts as a backup in the old-files folder, and the
                    // original in the 32-bit folder is then edited in place.
                    RenameRptFile(prgSettings.FolderOfReportFiles32, prgSettings.FolderOfOld32bitReportFiles, rptFileName);
                    SetOneReport(prgSettings.OdbcDriver32, prgSettings.DbServer, prgSettings.FolderOfReportFiles32,
                        rptFileName, pair.Value);
                }
            }
        }

        private void RenameRptFile(string sourcePath, string targetPath, string fileName)
        {
            // The existing target is deleted first because File.Copy without the overwrite flag
            // throws when the destination file already exists.
            if (File.Exists(Path.Combine(targetPath, fileName)))
            {
                ConsoleWriteLine(" - Delete   {0} at {1}", fileName, targetPath);
                File.Delete(Path.Combine(targetPath, fileName));
            }

            ConsoleWrite(" - Copy     {0} to {1} ", fileName, targetPath);
            // A missing source file throws here, and the exception reaches the caller of
            // ReportSetting.
            File.Copy(Path.Combine(sourcePath, fileName), Path.Combine(targetPath, fileName));
            ConsoleWriteLine(" -  Ready.");
        }

        private void SetOneReport(string odbcDriver, string serverName, string rptPath, string rptFileName,
            ReportSettingWithResult reportDbAndResult)
        {
            ReportDocument crReport = new ReportDocument();
            try
            {
                string strDriver = "{" + odbcDriver + "}";
                string strDbName = null;
                string strServerDriver = serverName;
                // Driver names starting with "B1", compared case-insensitively, get the DATABASE
                // keyword; every other driver puts the assigned database into CURRENTSCHEMA.
                string strDatabaseProperty = odbcDriver.StartsWith("B1", StringComparison.OrdinalIgnoreCase) ? "DATABASE" : "CURRENTSCHEMA";
                string strDbNameProperty = "";

                // if the server name contains the database name as well, cut the first (before @ character) part and build the connection db string with it
                int foundPos = serverName.IndexOf("@", StringComparison.InvariantCulture);
                // Example: "SBODEMO@hanahost:30015" gives foundPos 7, server node "hanahost:30015"
                // and database name "SBODEMO". With a leading "@", the name is empty and no
                // DATABASENAME part is added.
                if (foundPos != -1 && serverName.Length > foundPos)
                {
                    strServerDriver = serverName.Substring(foundPos + 1);
                    strDbName = serverName.Substring(0, foundPos);
                    if (!string.IsNullOrEmpty(strDbName))
                    {
                        strDbNameProperty = ";DATABASENAME=" + strDbName;
                    }
                }

                // Example: driver HDBODBC, AssignedDb SBO1 and the server above give
                // "DRIVER={HDBODBC};SERVERNODE=hanahost:30015;CURRENTSCHEMA=SBO1;DATABASENAME=SBODEMO".
                string connectString = "DRIVER=" + strDriver + ";SERVERNODE=" + strServerDriver + ";"
                                       + strDatabaseProperty + "=" + reportDbAndResult.AssignedDb + strDbNameProperty;
                ConnectionInfo ci = new ConnectionInfo();
                ConsoleWriteLine(" - Load     {0}", rptFileName);
                crReport.Load(Path.Combine(rptPath, rptFileName));
                ci.DatabaseName = reportDbAndResult.AssignedDb;
                ci.ServerName = strServerDriver;
                ci.IntegratedSecurity = false;
                // Logon properties and attributes are cleared so that only the ODBC settings built
                // below remain in the connection info.
                ci.LogonProperties.Clear();

                ci.Attributes.Collection.Clear();
                DbConnectionAttributes connections = new DbConnectionAttributes();
                connections.Collection.Add(new NameValuePair2("Database DLL", "crdb_odbc.dll"));
                connections.Collection.Add(new NameValuePair2("Connection String", connectString));
                // The driver DLL and the connection string are nested as a DbConnectionAttributes
                // collection under the QE_LogonProperties attribute.
                ci.Attributes.Collection.Add(new NameValuePair2("QE_LogonProperties", connections));

                // Every table in the report receives the same ConnectionInfo object through
                // ApplyLogOnInfo.
                foreach (Table crtable in crReport.Database.Tables)
                {
                    TableLogOnInfo tliServer = crtable.LogOnInfo;
                    tliServer.ConnectionInfo = ci;
                    crtable.ApplyLogOnInfo(tliServer);
                }

                ConsoleWrite(" - Save     {0} to {1} ", rptFileName, rptPath);
                // Saving to the path it was loaded from overwrites the report file.
                crReport.SaveAs(Path.Combine(rptPath, rptFileName));
                ConsoleWriteLine(" -  Ready.");
                reportDbAndResult.ActionResult = odbcDriver + " setting is OK";
            }
            catch (Exception ex)
            {
                // Any failure, from loading through saving, marks the entry as an error. It is
                // then rethrown as a new Exception that carries only the original message.
                reportDbAndResult.ActionResult = odbcDriver + " setting ERROR";
                throw new Exception("Cannot load report file!  " + ex.Message);
            }
        }

        /// <summary>
        /// When a handler is attached, the unformatted format string and arguments are passed on,
        /// so the handler does the formatting. Otherwise they go to Console.WriteLine with
        /// composite formatting.
        /// </summary>
        private void ConsoleWriteLine(string format, params object[] arg)
        {
            if (ConsoleWriteLineEvent != null)
            {
                var stringFormatEventArgs = new StringFormatEventArgs();
                stringFormatEventArgs.Format = format;
                stringFormatEventArgs.Arg = arg;
                ConsoleWriteLineEvent?.Invoke(this, stringFormatEventArgs);
            } 
            else
            {
                Console.WriteLine(format, arg);
            }
        }

        /// <summary>
        /// Works the same way as ConsoleWriteLine but without a line break, so the " -  Ready."
        /// that follows can finish the same line.
        /// </summary>
        private void ConsoleWrite(string format, params object[] arg)
        {
            if (ConsoleWriteEvent != null)
            {
                var stringFormatEventArgs = new StringFormatEventArgs();
                stringFormatEventArgs.Format = format;
                stringFormatEventArgs.Arg = arg;
                ConsoleWriteEvent?.Invoke(this, stringFormatEventArgs);
            } 
            else
            {
                Console.Write(format, arg);
            }
        }
    }

    /// <summary>
    /// Holds the input and output for one report: AssignedDb is read to build the connection, and
    /// ActionResult is filled in by SetOneReport.
    /// </summary>
    public class ReportSettingWithResult
    {
        public string AssignedDb;
        public string ActionResult;
    }

    /// <summary>
    /// This struct describes the structure of the config file
    /// </summary>
    public class ProgramSettings
    {
        /// <summary>
        /// The name of the SAP DI server
        /// </summary>
        public string DbServer;
        /// <summary>
        /// The name of the SAP DI company db
        /// </summary>
        public string CompanyDbName;
        /// <summary>
        /// The name of the TORDENIA Logex database
        /// </summary>
        public string TordeniaExtraDbName;
        /// <summary>
        /// Indicates the 32bit ODBC driver
        /// </summary>
        public string OdbcDriver32;
        /// <summary>
        /// Indicates the 64bit ODBC driver
        /// </summary>
        public string OdbcDriver64;
        /// <summary>
        /// Defines the folder name which contains the 32bit rpt files
        /// </summary>
        public string FolderOfReportFiles32;
        /// <summary>
        /// Defines the folder name which contains the 64bit rpt files
        /// </summary>
        public string FolderOfReportFiles64;
        /// <summary>
        /// Defines the folder name which will contain the old 32bit rpt files after the modification
        /// </summary>
        public string FolderOfOld32bitReportFiles;
    }
}
