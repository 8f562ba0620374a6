using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using IsolationLevel = System.Data.IsolationLevel;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Direct connection to the company database on Microsoft SQL Server. The SQL client takes part
    /// in System.Transactions itself, so the ambient transaction is handed to it. With connectDiApi
    /// a DI API connection to the same company is opened beside it as the secondary connection.
    /// </summary>
    public class TordeniaDbConnectionSql : TordeniaDbConnectionDirect
    {
        private static readonly Guid s_guid = Guid.NewGuid();
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Process-wide cache of user code to internal key, shared across connections.
        /// </summary>
        private static readonly TordeniaDictionary<string, int?> s_listOfUsers = new TordeniaDictionary<string, int?>();
        private readonly SqlConnection m_sqlConn;
        private readonly bool m_connectDiApi;
        private int? m_internalKeySboUser;
        /// <summary>
        /// On Mono a scope over the SQL client's own enlistment ends in an exception (its transactions refuse a
        /// completed scope's connection being closed, and dispose the client's copy of the transaction by rolling it
        /// back): there the connection takes part as the HANA connection does, with a local transaction enlisted in
        /// the ambient one.
        /// </summary>
        private static readonly bool s_localTransactions = Type.GetType("Mono.Runtime") != null;

        public TordeniaDbConnectionSql(string sboConnectionString) : this(sboConnectionString, false)
        {
        }

        public TordeniaDbConnectionSql(string sboConnectionString, bool connectDiApi) : this(SboConnectionString.ParseStringToObject(sboConnectionString, true), connectDiApi)
        {
        }

        public TordeniaDbConnectionSql(SboConnectionString sboConnectionStringObject) : this(sboConnectionStringObject, false)
        {
        }

        public TordeniaDbConnectionSql(SboConnectionString sboConnectionStringObject, bool connectDiApi)
        {
            ConnectionStringObject = sboConnectionStringObject;
            m_connectDiApi = connectDiApi;
            m_sqlConn = new SqlConnection(SqlConnectionHelper.GetConnectionStringForSqlServer(sboConnectionStringObject.CompanyDB, sboConnectionStringObject));
            if (s_localTransactions)
                m_sqlConn.ConnectionString = new SqlConnectionStringBuilder(m_sqlConn.ConnectionString) { Enlist = false }.ConnectionString;
        }

        public override TordeniaDbConnectionType ConnectionType => TordeniaDbConnectionType.Direct;
        public override string Database => m_sqlConn.Database;
        public override string DataSource => m_sqlConn.DataSource;
        public override bool InTransaction => Transaction.Current != null;
        public override bool ReturnsNullValues => true;
        public override string ServerVersion => m_sqlConn.ServerVersion;
        public override ConnectionState State => m_sqlConn.State;

        public override int InternalKeySboUser
        {
            get
            {
                if (!m_internalKeySboUser.HasValue)
                {
                    if (!s_listOfUsers.ContainsKey(ConnectionStringObject.UserName))
                    {
                        using (TransactionScope trans = GetNewTransactionScope())
                        {
                            string query = SboCommands.GetQueryGetUserByCode(SboHelper.SboUsernameWithoutSingleSignOn);
                            s_listOfUsers.Add(ConnectionStringObject.UserName, Convertor.ConvertToInt32Nullable(CreateCommand(query).ExecuteScalar()));
                            trans.Complete();
                        }
                    }
                    m_internalKeySboUser = s_listOfUsers[ConnectionStringObject.UserName];
                }

                if (!m_internalKeySboUser.HasValue)
                    throw new Exception($"Could not retrieve key for user '{ConnectionStringObject.UserName}'");
                return m_internalKeySboUser.Value;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            m_sqlConn.ChangeDatabase(databaseName);
        }

        public override void Close()
        {
            // The connection is shared by reference counting; it is only closed by its last user.
            if (m_RefCount > 1)
            {
                s_log.DebugFormat("Close() called but connection not closed");
                return;
            }
            m_sqlConn.Close();
            SecondaryConnection?.Close();
        }

        public override void Open()
        {
            m_sqlConn.Open();
            if (s_localTransactions && Transaction.Current != null)
                DoEnlistTransaction(Transaction.Current);

            if (m_connectDiApi && SecondaryConnection == null)
            {
                // with its passwords, which ConnectionString hides
                SboConnection diApiConnection = new SboConnection(ConnectionStringObject.ToString(true, true));
                diApiConnection.Open();
                SetSecondaryConnection(diApiConnection);
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return m_sqlConn.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            DbCommand cmd = m_sqlConn.CreateCommand();
            cmd.CommandTimeout = GetCommandTimeOut();
            cmd.Transaction = LocalTransaction;
            return cmd;
        }

        protected override void DoEnlistTransaction(Transaction transaction)
        {
            if (!s_localTransactions)
                m_sqlConn.EnlistTransaction(transaction);
            else if (transaction != null && LocalTransaction == null)
            {
                LocalTransaction = m_sqlConn.BeginTransaction();
                transaction.EnlistDurable(s_guid, new TordeniaDbConnectionHana.SinglePhaseNotification(this), EnlistmentOptions.None);
            }
        }
    }
}
