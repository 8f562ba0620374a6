// Stand-in for CrystalDecisions.CrystalReports.Engine.ReportDocument of the Crystal Reports runtime
// (no registry serves it): a report file with its data source, parameters, tables and print options.
// It keeps all that is set on it; its parameters are those the report file refers to as {?Name}, as
// Crystal's formulas name them. It has no engine to lay a report out, so printing and exporting
// throw an EngineException, which the printers report as a failed print.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private readonly ParameterFields m_parameterFields = new ParameterFields();
        private readonly List<ReportDocument> m_subreports = new List<ReportDocument>();
        private readonly Database m_database = new Database();
        private readonly PrintOptions m_printOptions = new PrintOptions();
        private readonly ConnectionInfo m_logon = new ConnectionInfo();

        /// <summary>
        /// The report file loaded, null before Load.
        /// </summary>
        public string FileName { get; private set; }

        public bool IsLoaded
        {
            get { return FileName != null; }
        }

        /// <summary>
        /// The data the report is filled from, as last given to SetDataSource.
        /// </summary>
        public object DataSource { get; private set; }

        public ParameterFields ParameterFields
        {
            get { return m_parameterFields; }
        }

        public IList<ReportDocument> Subreports
        {
            get { return m_subreports; }
        }

        public Database Database
        {
            get { return m_database; }
        }

        public PrintOptions PrintOptions
        {
            get { return m_printOptions; }
        }

        /// <summary>
        /// The logon given with SetDatabaseLogon.
        /// </summary>
        public ConnectionInfo DatabaseLogon
        {
            get { return m_logon; }
        }

        /// <summary>
        /// Opens the report file and defines the parameters it refers to; a missing file fails as in
        /// the engine, with a LoadSaveReportException.
        /// </summary>
        public void Load(string filename)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
                throw new LoadSaveReportException("Load report failed: the file '" + filename + "' does not exist.");
            FileName = Path.GetFullPath(filename);
            m_parameterFields.Clear();
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(filename), @"\{\?([^{}?]+)\}"))
                if (m_parameterFields.Find(match.Groups[1].Value, null) == null)
                    m_parameterFields.Add(new ParameterField { Name = match.Groups[1].Value });
        }

        public void SetDataSource(object dataSource)
        {
            DataSource = dataSource;
        }

        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            m_logon.UserID = user;
            m_logon.Password = password;
            m_logon.ServerName = server;
            m_logon.DatabaseName = database;
            foreach (Table table in m_database.Tables)
            {
                table.LogOnInfo.ConnectionInfo.UserID = user;
                table.LogOnInfo.ConnectionInfo.Password = password;
                table.LogOnInfo.ConnectionInfo.ServerName = server;
                table.LogOnInfo.ConnectionInfo.DatabaseName = database;
            }
        }

        /// <summary>
        /// Drops the values given to the parameters, as a refresh of the report does.
        /// </summary>
        public void Refresh()
        {
            CheckLoaded();
            foreach (ParameterField field in m_parameterFields)
                field.CurrentValues.Clear();
        }

        /// <summary>
        /// Writes the report file to the given path.
        /// </summary>
        public void SaveAs(string filename)
        {
            CheckLoaded();
            string target = Path.GetFullPath(filename);
            if (!string.Equals(target, FileName, StringComparison.OrdinalIgnoreCase))
                File.Copy(FileName, target, true);
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            CheckLoaded();
            throw new EngineException("The report '" + FileName + "' cannot be exported to '" + fileName + "': no report engine is installed.");
        }

        public void PrintToPrinter(PrinterSettings printerSettings, PageSettings pageSettings, bool reformatReportPageSettings)
        {
            CheckLoaded();
            throw new EngineException("The report '" + FileName + "' cannot be printed on '" + (printerSettings == null ? null : printerSettings.PrinterName) + "': no report engine is installed.");
        }

        public void Close()
        {
            FileName = null;
            DataSource = null;
        }

        public void Dispose()
        {
            Close();
        }

        private void CheckLoaded()
        {
            if (!IsLoaded)
                throw new LoadSaveReportException("Invalid report file path: no report is loaded.");
        }
    }
}
