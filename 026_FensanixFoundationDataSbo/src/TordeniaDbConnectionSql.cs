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
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Process-wide cache of user code to internal key, shared across connections.
        /// </summary>
        private static readonly TordeniaDictionary<string, int?> s_listOfUsers = new TordeniaDictionary<string, int?>();
        private readonly SqlConnection m_sqlConn;
        private readonly bool m_connectDiApi;
        private int? m_internalKeySboUser;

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
            m_sqlConn = new SqlConnection(SqlConnectionHelper.GetConnectionStringForSqlServer(sboConnectionStringObject.CompanyDB, sboConnectionStringObject) + (s_onMono ? ";Enlist=false" : string.Empty));
        }

        /// <summary>
        /// Mono's SqlClient fails in its own enlistment: closing the connection after the scope's Complete throws
        /// ("The current TransactionScope is already complete"), and the scope's end throws ObjectDisposedException
        /// (SqlDelegatedTransaction) after the commit or rollback. There the connection joins the ambient transaction
        /// by hand, with a local transaction and a durable enlistment, as the HANA connection does; its local
        /// transaction's reference keeps it open until the transaction ends, as the pool keeps it on Windows.
        /// </summary>
        private static readonly bool s_onMono = Type.GetType("Mono.Runtime") != null;
        private static readonly Guid s_guid = Guid.NewGuid();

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
            var ambient = s_onMono ? Transaction.Current : null;
            if (ambient != null)
            {
                DoEnlistTransaction(ambient);
            }

            if (m_connectDiApi && SecondaryConnection == null)
            {
                SboConnection diApiConnection = new SboConnection(ConnectionString);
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
            if (LocalTransaction != null)
            {
                cmd.Transaction = (SqlTransaction)LocalTransaction;
            }
            return cmd;
        }

        protected override void DoEnlistTransaction(Transaction transaction)
        {
            if (!s_onMono)
            {
                m_sqlConn.EnlistTransaction(transaction);
            }
            else if (transaction != null && LocalTransaction == null)
            {
                LocalTransaction = m_sqlConn.BeginTransaction();
                transaction.EnlistDurable(s_guid, new LocalTransactionNotification(this), EnlistmentOptions.None);
            }
        }

        /// <summary>Commits or rolls back the local transaction (Mono) when the ambient transaction ends, then clears it.</summary>
        private sealed class LocalTransactionNotification : ISinglePhaseNotification
        {
            private readonly TordeniaDbConnectionSql m_dbConn;

            public LocalTransactionNotification(TordeniaDbConnectionSql dbConn)
            {
                m_dbConn = dbConn;
            }

            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                preparingEnlistment.Prepared();
            }

            public void Commit(Enlistment enlistment)
            {
                End(true);
                enlistment.Done();
            }

            public void Rollback(Enlistment enlistment)
            {
                End(false);
                enlistment.Done();
            }

            public void InDoubt(Enlistment enlistment)
            {
                throw new TransactionInDoubtException();
            }

            public void SinglePhaseCommit(SinglePhaseEnlistment singlePhaseEnlistment)
            {
                try
                {
                    End(true);
                    singlePhaseEnlistment.Committed();
                }
                catch (Exception ex)
                {
                    singlePhaseEnlistment.Aborted(ex);
                }
            }

            private void End(bool commit)
            {
                var transaction = m_dbConn.LocalTransaction;
                try
                {
                    if (commit)
                        transaction.Commit();
                    else
                        transaction.Rollback();
                }
                finally
                {
                    m_dbConn.LocalTransaction = null;
                }
            }
        }
    }
}
