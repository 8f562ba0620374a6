// Stand-in for the Database, Table, PrintOptions and exception types of
// CrystalDecisions.CrystalReports.Engine of the Crystal Reports runtime (no registry serves it).
using System;
using System.Collections.Generic;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Database
    {
        private readonly Tables m_tables = new Tables();

        public Tables Tables
        {
            get { return m_tables; }
        }
    }

    public class Tables : List<Table>
    {
    }

    public class Table
    {
        private TableLogOnInfo m_logOnInfo = new TableLogOnInfo();

        public string Name { get; set; }

        /// <summary>
        /// The logon the table uses, as last applied.
        /// </summary>
        public TableLogOnInfo LogOnInfo
        {
            get { return m_logOnInfo; }
        }

        public void ApplyLogOnInfo(TableLogOnInfo logonInfo)
        {
            m_logOnInfo = logonInfo ?? new TableLogOnInfo();
        }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }

        public PaperSize PaperSize { get; set; }

        public PaperOrientation PaperOrientation { get; set; }
    }

    public class EngineException : Exception
    {
        public EngineException(string message) : base(message)
        {
        }
    }

    public class LoadSaveReportException : EngineException
    {
        public LoadSaveReportException(string message) : base(message)
        {
        }
    }
}
