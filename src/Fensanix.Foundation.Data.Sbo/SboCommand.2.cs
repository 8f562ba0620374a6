/*
 * Runs SQL text through an SAP Business One recordset COM object behind the ADO.NET DbCommand
 * surface. Each execute method gets a recordset for the current connection from SboHelper. It
 * refuses to run when an ambient System.Transactions transaction exists but is not Active, builds
 * the final query with FormatQuery, runs it through DoQuery, and releases the COM object in a
 * finally block. FormatQuery writes parameter values into the text as escaped literals instead of
 * binding them. For non-HANA servers it wraps the whole batch in EXECUTE(...).
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using System.Reflection;
using System.Transactions;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.Data.Sbo
{
	[DesignerCategory("Code")]
    public class SboCommand : DbCommand
	{
		/// <summary>
		/// Marks the start of a parameter name in CommandText; FormatQuery looks for it only
		/// outside single-quoted literals.
		/// </summary>
		public const char START_SYMBOL_PARAMETER = '@';
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private bool m_designTimeVisible;
        private string m_commandText;
        private SboConnection m_connection;
        private CommandType m_commandType;
        /// <summary>
        /// Set by Prepare; IsPrepared reports whether it has been set.
        /// </summary>
        private SboPreparedCommand m_preparedCommand;
        /// <summary>
        /// The collection is created with this command as its owner, and FormatQuery looks up
        /// parameter names in it.
        /// </summary>
        private SboParameterCollection m_parameters;

		public SboCommand()
		{
            // Starts empty rather than null, so FormatQuery and ExecuteNonQuery can read Length
            // and call StartsWith before any text is assigned.
            m_commandText = "";
            m_commandType = CommandType.Text;
            m_designTimeVisible = false;
            m_parameters = new SboParameterCollection(this);
		}

        public override void Cancel()
        {
            throw new NotImplementedException();
        }

        public override string CommandText
        {
            get
            {
                return m_commandText;
            }
            set
            {
                m_commandText = value;
            }
        }

        public override int CommandTimeout
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public override CommandType CommandType
        {
            get
            {
                return m_commandType;
            }
            set
            {
                m_commandType = value;
            }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SboParameter();
        }

        public SboConnection Connection
        {
            get
            {
                return m_connection;
            }
            set
            {
                m_connection = value;
            }
        }

        protected override DbConnection DbConnection
        {
            get
            {
                return m_connection;
            }
            set
            {
                // The cast means assigning any DbConnection other than an SboConnection throws
                // InvalidCastException.
                m_connection = (SboConnection)value;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get
            {
                return m_parameters;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override bool DesignTimeVisible
        {
            get
            {
                return m_designTimeVisible;
            }
            set
            {
                m_designTimeVisible = value;
            }
        }

        /// <summary>
        /// The recordset is handed to the SboDataReader, and rs is then nulled so the finally block
        /// does not release a COM object the reader still uses. Only a failure before that handoff
        /// releases it and forces a collection.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            IRecordset rs = SboHelper.GetSBOBusinessObject<IRecordset>(m_connection, BoObjectTypes.BoRecordset);
            try
            {
                // Stops before any SQL is sent when an ambient transaction has already committed,
                // aborted or is in doubt.
                if (System.Transactions.Transaction.Current != null && System.Transactions.Transaction.Current.TransactionInformation.Status != TransactionStatus.Active)
                {
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");
                }
                string formatedQuery = this.FormatQuery(false);
                DoQuery(rs, formatedQuery, s_log);

                SboDataReader dataReader = new SboDataReader();
                dataReader.Assign(rs);
                rs = null;
                return dataReader;
            }
            finally
            {
                if (rs != null)
                {
                    Marshal.ReleaseComObject(rs);
                    rs = null;
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// HANA servers, and text beginning with the "--[RA-]" marker, run the query as it stands
        /// and report -1. Every other case asks FormatQuery to append a row-count query and returns
        /// that count.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            IRecordset rs = SboHelper.GetSBOBusinessObject<IRecordset>(m_connection, BoObjectTypes.BoRecordset);
            try
            {
                if (System.Transactions.Transaction.Current != null && System.Transactions.Transaction.Current.TransactionInformation.Status != TransactionStatus.Active)
                {
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");
                }
                string formatedQuery;
                if (Connection.ConnectionStringObject.ServerType == SboServerType.HANA || this.m_commandText.StartsWith("--[RA-]"))
                {
                    formatedQuery = this.FormatQuery(false);
                    DoQuery(rs, formatedQuery, s_log);
                    return -1;
                }
                else
                {
                    formatedQuery = this.FormatQuery(true);
                    DoQuery(rs, formatedQuery, s_log);
                    // The appended SELECT @@ROWCOUNT is the recordset's first field, so an UPDATE
                    // touching 3 rows returns 3.
                    return Convert.ToInt32(rs.Fields.Item(0).Value);
                }
            }
            finally
            {
                // Released unconditionally here because no reader keeps this recordset.
                Marshal.ReleaseComObject(rs);
                rs = null;
                GC.Collect();
            }            
        }

        [CLSCompliant(false)]
        public static void DoQuery(IRecordset rs, string query, ILog log)
        {
            // The stopwatch is created only when debug logging is on. The same check then decides
            // whether the elapsed time is logged together with the full query text.
            Stopwatch stopwatch = null;

            if (log.IsDebugEnabled)
            {
                stopwatch = Stopwatch.StartNew();
            }
            rs.DoQuery(query);

            if (log.IsDebugEnabled)
            {
                stopwatch.Stop();
                log.Debug(string.Format("DoQuery() - Query Execution Time: {0} - {1}", stopwatch.Elapsed, query));
            }
        }

        /// <summary>
        /// Returns null when the recordset is at EoF straight after the query, meaning no rows came
        /// back. Otherwise it returns the first column of the first row.
        /// </summary>
        public override object ExecuteScalar()
        {
            IRecordset rs = SboHelper.GetSBOBusinessObject<IRecordset>(m_connection, BoObjectTypes.BoRecordset);
            try
            {
                if (System.Transactions.Transaction.Current != null && System.Transactions.Transaction.Current.TransactionInformation.Status != TransactionStatus.Active)
                {
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");
                }
                string formatedQuery = this.FormatQuery(false);
                DoQuery(rs, formatedQuery, s_log);
                if (rs.EoF)
                {
                    return null;
                }
                return rs.Fields.Item(0).Value;
            }
            finally
            {
                Marshal.ReleaseComObject(rs);
                rs = null;
            }
        }

        private string FormatQuery(bool getRowCount)
        {
            StringBuilder commandText = new StringBuilder();

            if (Parameters.Count > 0)
            {
                bool inLiteral = false;
                for (int lastStart = 0; lastStart < m_commandText.Length;)
                {
                    // An @ inside a single-quoted string literal is text, not a marker.
                    int idx = lastStart;
                    // Walks forward until it finds an @ that is outside a literal, flipping
                    // inLiteral at each quote. A doubled quote flips the state twice, so it leaves
                    // the state unchanged.
                    for (; idx < m_commandText.Length && (inLiteral || m_commandText[idx] != START_SYMBOL_PARAMETER); idx++)
                    {
                        if (m_commandText[idx] == '\'')
                        {
                            inLiteral = !inLiteral;
                        }
                    }

                    // Reaching the end means there are no more markers, so the remaining text is
                    // copied and the scan stops.
                    if (idx == m_commandText.Length)
                    {
                        idx = -1;
                    }

                    if (idx < 0)
                    {
                        commandText.Append(m_commandText, lastStart, m_commandText.Length - lastStart);
                        break;
                    }

                    // Copies the text before the marker, then moves past the @ to read the name.
                    commandText.Append(m_commandText, lastStart, idx - lastStart);
                    lastStart = idx + 1;

                    // A name runs over letters, digits and underscores, so in "@p1)" it ends at
                    // the ')'.
                    for (; lastStart < m_commandText.Length; lastStart++)
                    {
                        char c = m_commandText[lastStart];

                        if (!char.IsLetterOrDigit(c) && c != '_')
                        {
                            break;
                        }
                    }

                    // Only the @ was consumed, as with "@ " or the first @ of "@@ROWCOUNT" in the
                    // user's text, so a FensanixException is thrown.
                    if (lastStart - idx == 1)
                    {
                        throw new FensanixException("Missing parameter name at character index " + idx);
                    }

                    // The name passed to IndexOf includes its leading @.
                    int parameterIdx = Parameters.IndexOf(m_commandText.Substring(idx, lastStart - idx));

                    if (parameterIdx < 0)
                    {
                        throw new FensanixException("Parameter '" + m_commandText.Substring(idx, lastStart - idx) + "' not found");
                    }

                    // Formatting and escaping depend on the connection's DbCultureInfo.
                    commandText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Parameters[parameterIdx].Value, m_connection.DbCultureInfo));
                }
            }
            else
            {
                // Without parameters the text is copied verbatim and is not scanned for markers.
                commandText.Append(m_commandText);
            }

            if (getRowCount)
            {
                // Added after substitution, so its @@ is never treated as a parameter marker.
                commandText.Append("; SELECT @@ROWCOUNT");
            }

            if (m_connection.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                return commandText.ToString();
            }
            else
            {
                // The whole batch is escaped as a single string literal and run through EXECUTE,
                // so the appended row-count query runs together with the statement it counts.
                return "EXECUTE(" + SqlCommandHelper.FormatAndEscapeColumnValue(commandText.ToString(), m_connection.DbCultureInfo) + ")";
            }
        }

        public override void Prepare()
        {
            // Each call builds a new prepared command from this command and replaces any earlier
            // one.
            m_preparedCommand = new SboPreparedCommand(this);
        }

        //Not supported
        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsPrepared
        {
            get
            {
                return this.m_preparedCommand != null;
            }
        }

        /// <summary>
        /// Prepares only once; later calls keep the existing prepared command.
        /// </summary>
        private void PrepareIfNeeded()
        {
            if (!this.IsPrepared)
            {
                this.Prepare();
            }
        }
	}    
}
