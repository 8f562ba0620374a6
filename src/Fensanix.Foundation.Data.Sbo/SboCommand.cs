/*
 * Runs SQL text against an SBO company through a COM recordset and exposes it as an ADO.NET
 * DbCommand. Each execute method gets a fresh recordset from the connection and refuses to run
 * inside an ambient transaction that is no longer active. It then builds the final statement
 * through FormatQuery and sends it through the shared static DoQuery. FormatQuery writes parameter
 * values into the text instead of binding them, and on non-HANA servers it wraps the result in an
 * EXECUTE call. The recordset is released in a finally block unless a data reader takes it over.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.Common;
using System.Text;
using System.ComponentModel;
using SAPbobsCOM;
using System.Diagnostics;
using System.Transactions;

using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Foundation.Data.Sbo
{
	/// <summary>
	/// Sbo database command.
    /// </summary>
    /// <remarks>
    /// Fensanix Sbo command class implementation.
    /// </remarks>
    [DesignerCategory("Code")]
    public class SboCommand : DbCommand
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public const char START_SYMBOL_PARAMETER = '@';

        private bool m_designTimeVisible;
        private string m_commandText;
        private SboConnection m_connection;
        private CommandType m_commandType;

        private SboPreparedCommand m_preparedCommand;
        private SboParameterCollection m_parameters;

        /// <summary>
        /// Starts as an empty text command. The parameter collection is created once and kept for
        /// the command's lifetime.
        /// </summary>
        public SboCommand()
        {
            this.m_commandText = "";
            this.m_commandType = CommandType.Text;
            this.m_designTimeVisible = false;
            this.m_parameters = new SboParameterCollection(this);
        }

        public override void Cancel()
        {
            // Cancellation is not supported, so a running DoQuery call cannot be interrupted from
            // here.
            throw new NotSupportedException();
        }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value; }
        }

        /// <summary>
        /// Both accessors throw, and no timeout is ever passed to the recordset.
        /// </summary>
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
            get { return m_commandType; }
            set { m_commandType = value; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SboParameter();
        }

        public new SboConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        /// <summary>
        /// The setter casts, so assigning a connection of another DbConnection type throws
        /// InvalidCastException, while null is accepted.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (SboConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_parameters; }
        }

        /// <summary>
        /// Transactions come from the ambient System.Transactions context checked in each execute
        /// method, not from this property.
        /// </summary>
        protected override DbTransaction DbTransaction
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override bool DesignTimeVisible
        {
            get { return m_designTimeVisible; }
            set { m_designTimeVisible = value; }
        }

        protected override DbDataReader ExecuteDbDataReader(System.Data.CommandBehavior behavior)
        {
            // The recordset is a COM object and is released once, either by the finally block
            // below or by the reader that takes it.
            IRecordset rs = SboHelper.GetSBOBusinessObject<IRecordset>(m_connection, BoObjectTypes.BoRecordset);

            try
            {
                // An aborted or committed transaction can still be Transaction.Current until its
                // scope ends. In that case execution stops here, before any SQL is sent.
                if (System.Transactions.Transaction.Current != null && System.Transactions.Transaction.Current.TransactionInformation.Status != System.Transactions.TransactionStatus.Active) // a transaction context exists but is not active
                {
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");
                }

                string query = this.FormatQuery(false);

                DoQuery(rs, query, s_log);

                SboDataReader r = new SboDataReader();
                r.Assign(rs);
                // Clearing the local stops the finally block from releasing the recordset the
                // reader now uses. If Assign throws, rs is still set and gets released.
                rs = null; // SboDataReader now takes the overhead ownership
                return r;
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

        public override int ExecuteNonQuery()
        {
            IRecordset rs = SboHelper.GetSBOBusinessObject<IRecordset>(this.m_connection, BoObjectTypes.BoRecordset);

            try
            {
                if (System.Transactions.Transaction.Current != null && System.Transactions.Transaction.Current.TransactionInformation.Status != System.Transactions.TransactionStatus.Active) // a transaction context exists but is not active
                {
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");
                }

                string query;

                // HANA servers, and commands whose text begins with the "--[RA-]" marker, run
                // without the appended row-count query. No row count is available for them, so the
                // method returns -1.
                if (this.Connection.ConnectionStringObject.ServerType == SboServerType.HANA ||
                    this.m_commandText.StartsWith("--[RA-]"))
                {
                    query = this.FormatQuery(false);
                    DoQuery(rs, query, s_log);
                    return -1;
                }

                // On this path "; SELECT @@ROWCOUNT" is appended to the statement. The first field
                // of the resulting recordset is then returned as the number of affected rows.
                query = this.FormatQuery(true);

                DoQuery(rs, query, s_log);

                return Convert.ToInt32(rs.Fields.Item(0).Value);
            }

            finally
            {
                Marshal.ReleaseComObject(rs);
                rs = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Shared by the execute methods and callable with any recordset. The stopwatch exists only
        /// when debug logging was on before the query; the elapsed time and the query text are
        /// logged afterwards.
        /// </summary>
        [CLSCompliant(false)]
        public static void DoQuery(IRecordset rs, string query, ILog log)
        {
            Stopwatch queryExecTimeWatch = null;
            if (log.IsDebugEnabled)
            {
                log.Debug("DoQuery() - " + query);
                queryExecTimeWatch = Stopwatch.StartNew();
            }
            rs.DoQuery(query);
            if (log.IsDebugEnabled)
            {
                queryExecTimeWatch.Stop();
                log.Debug(string.Format("DoQuery() - Query Execution Time: {0} - {1}", queryExecTimeWatch.Elapsed, query));
            }
        }

        public override object ExecuteScalar()
        {
            IRecordset rs = SboHelper.GetSBOBusinessObject<IRecordset>(this.m_connection, BoObjectTypes.BoRecordset);

            try
            {
                if (System.Transactions.Transaction.Current != null && System.Transactions.Transaction.Current.TransactionInformation.Status != System.Transactions.TransactionStatus.Active) // a transaction context exists but is not active
                {
                    throw new TransactionException("Transaction.Current exists and is not in the Active state.");
                }

                string query = this.FormatQuery(false);

                DoQuery(rs, query, s_log);

                // An empty result yields null rather than DBNull. Otherwise the first field of the
                // first row is returned.
                return rs.EoF ? null : rs.Fields.Item(0).Value;
            }

            finally
            {
                Marshal.ReleaseComObject(rs);
                rs = null;
            }
        }

        /// <summary>
        /// Builds the final statement text. With getRowCount true, the row-count query is appended
        /// after substitution, so its "@@" is never scanned as a parameter. On non-HANA servers the
        /// whole batch is then escaped as a string value and wrapped in EXECUTE(...).
        /// </summary>
        private string FormatQuery(bool getRowCount)
        {
            StringBuilder sb = new StringBuilder();

            // Without parameters the text is copied untouched, so '@' characters stay as they are
            // and raise no errors.
            if (this.Parameters.Count > 0)
            {
                // parameter substitution
                bool inLiteral = false;
                // inLiteral lives outside the loop so the quote state carries across markers. A
                // doubled quote inside a literal toggles it twice and leaves the state unchanged.
                for (int i = 0; i < m_commandText.Length;)
                {
                    // With parameters present, every '@' outside a single-quoted string literal
                    // is a marker.
                    int index = i;
                    // Scans to the next '@' outside quotes, flipping the literal state at each
                    // single quote. For "A = @p1 AND B = '@x'" it stops only at the first '@'.
                    for (; index < m_commandText.Length && (inLiteral || m_commandText[index] != START_SYMBOL_PARAMETER); ++index)
                    {
                        if (m_commandText[index] == '\'')
                            inLiteral = !inLiteral;
                    }

                    // Reaching the end without a marker means the rest of the text, from i onward,
                    // is copied as is and substitution ends.
                    if (index == m_commandText.Length)
                        index = -1;

                    if (index < 0)
                    {
                        sb.Append(m_commandText, i, m_commandText.Length - i);
                        break; // done
                    }

                    // copy verbatim up to this point
                    sb.Append(m_commandText, i, index - i);

                    // extract the parameter name and append the substituted parameter value
                    i = index + 1;
                    // The name runs over letters, digits and underscores. In "@p1," the name is
                    // "@p1", and the comma is copied on the next pass.
                    for (; i < m_commandText.Length; ++i)
                    {
                        char c = m_commandText[i];
                        if (!Char.IsLetterOrDigit(c) && c != '_')
                            break;
                    }

                    // A bare '@', such as "@ " or the first of "@@", leaves i one past index and
                    // is rejected. For an '@' at index 10, the message names character index 10.
                    if (i - index == 1)
                        throw new FensanixException("Missing parameter name at character index " + index.ToString());

                    // parametrer found ?
                    int pIndex = this.Parameters.IndexOf(m_commandText.Substring(index, (i - index)));
                    // The name looked up includes the '@', so "@p1" must be found in the
                    // collection under that name. A missing parameter throws rather than leaving
                    // the marker in the text.
                    if (pIndex < 0)
                        throw new FensanixException("Parameter '" + m_commandText.Substring(index, (i - index)) + "' not found");

                    // The value is written into the text as formatted, escaped SQL using the
                    // connection's culture, not sent as a bound parameter.
                    sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(this.Parameters[pIndex].Value, m_connection.DbCultureInfo));
                }
            }
            else
            {
                sb.Append(m_commandText);
            }

            if (getRowCount)
            {
                sb.Append("; SELECT @@ROWCOUNT");
            }

            if (m_connection.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                return sb.ToString();
            }

            // The batch, including any appended row-count query, goes to EXECUTE as one escaped
            // string, so the server runs it as dynamic SQL.
            return "EXECUTE(" + SqlCommandHelper.FormatAndEscapeColumnValue(sb.ToString(), m_connection.DbCultureInfo) + ")";
        }

        public override void Prepare()
        {
            // Each call replaces the prepared state. IsPrepared only checks that this state
            // exists, and nothing here resets it.
            this.m_preparedCommand = new SboPreparedCommand(this);
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }


        /// <summary>
        /// Determines if this command is in the prepared state.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is prepared; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrepared
        {
            get { return m_preparedCommand != null; }
        }

        /// <summary>
        /// Prepares if needed.
        /// </summary>
        private void PrepareIfNeeded()
        {
            if (!IsPrepared)
                this.Prepare();
        }
    }
}
