using System;
using System.Data.Common;
using System.Globalization;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// There are two transaction views: AmbientTransaction from System.Transactions, and
    /// LocalTransaction, a settable DbTransaction.
    /// </summary>
    public interface ITordeniaDbConnection : IDisposable
    {
        System.Transactions.Transaction AmbientTransaction { get; }
        string ConnectionString { get; set; }
        SboConnectionString ConnectionStringObject { get; }
        TordeniaDbConnectionType ConnectionType { get; }
        string DatabaseUserName { get; }

        /// <summary>
        /// Culture used by the database - may differ from the culture set in application.
        /// </summary>
        CultureInfo DbCultureInfo { get; }
        DbTool DbTool { get; }
        string HostName { get; }
        int InternalKeySboUser { get; }
        bool InTransaction { get; }
        DbTransaction LocalTransaction { get; set; }
        bool ReturnsNullValues { get; }
        /// <summary>
        /// SecondaryConnection and its setter use the concrete TordeniaDbConnection type, not this
        /// interface.
        /// </summary>
        TordeniaDbConnection SecondaryConnection { get; }

        DbCommand CreateCommand(string query);

        void EnlistTransaction(System.Transactions.Transaction transaction);
        /// <summary>
        /// The extra arguments reach the delegate packed into its object[] parameter, along with a
        /// concrete TordeniaDbConnection.
        /// </summary>
        T InvokeMethodInTransactionWithRetries<T>(DelegateWithTordeniaDbConnection<T> methodDelegate, params object[] parameters);

        void Open(string userName, string password);

        /// <summary>
        /// Runs the specified query on a recordset.
        /// </summary>
        /// <param name="log">The logging resource.</param>
        /// <param name="dbQueryBuilder">The DB query builder.</param>
        /// <returns>Recordset containing the result of the query.</returns>
        ISboRecordset RunQuery(ILog log, DbQueryBuilder dbQueryBuilder);

        void SetCommandTimeout(TimeSpan timeout);

        void SetSecondaryConnection(TordeniaDbConnection connection);
    }

    /// <summary>
    /// Both delegates take the concrete TordeniaDbConnection. The generic form returns the method's
    /// result.
    /// </summary>
    public delegate void DelegateWithTordeniaDbConnection(TordeniaDbConnection conn, object[] parameters);
    public delegate T DelegateWithTordeniaDbConnection<T>(TordeniaDbConnection conn, object[] parameters);
}
