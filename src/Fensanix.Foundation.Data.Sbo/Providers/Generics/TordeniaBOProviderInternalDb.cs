using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Collections.Generic;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// This abstract class defines the base class for business object providers which are implemented as a transaction in the SQL server and thus don't require the company object when run against the local SQL database.
    /// </summary>
    /// <typeparam name="T">The type of the SbO business object.</typeparam>
    public abstract class TordeniaBOProviderInternalDb<T> : TordeniaBOProviderBase<T>
        where T : TordeniaBusinessObject, new()
    {
        /// <summary>
        /// Instantiate the LogInternal class.
        /// </summary>
        private static ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the &lt;TordeniaBOProviderInternalDb&lt;T&gt;&gt; class.
        /// </summary>		
        protected TordeniaBOProviderInternalDb() : base() { }

        protected TordeniaBOProviderInternalDb(TordeniaDbConnection conn) : base(conn) { }

        /// <summary>
        /// Deletes the BO in the database.
        /// </summary>
        /// <param name="bo">The <see cref="SboBusinessObject"/>.</param>
        protected override void DeleteRecordInDatabase(SboBusinessObject bo)
        {
            // The delete runs as a recordset statement on this provider's connection, so it joins
            // whatever transaction that connection holds.
            TordeniaInternalBusinessObjectHelper.DeleteBOUsingRecordset(s_log, bo, this.Connection);
        }

        /// <summary>
        ///  Updates the BO in the database.
        /// </summary>
        /// <param name="bo">The <see cref="SboBusinessObject"/>.</param>
        protected override void UpdateRecordInDatabase(SboBusinessObject bo)
        {
            TordeniaInternalBusinessObjectHelper.UpdateBOUsingRecordset(s_log, bo, this.Connection);
        }

        /// <summary>
        /// Inserts the record in the database.
        /// </summary>
        /// <param name="bo">The <see cref="SboBusinessObject"/>.</param>
        protected override int? InsertRecordInDatabase(SboBusinessObject bo)
        {
            // The last argument is passed as false; the helper's meaning for it is not shown here.
            return TordeniaInternalBusinessObjectHelper.InsertBOUsingRecordset(s_log, bo, this.Connection, false);
        }

        /// <summary>
        /// Get the BOs by the where clause.
        /// </summary>
        protected override void GetBOsByWhereClause(Type boType, string whereClause, string orderByClause, bool updateLock, IList coll)
        {
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, boType, whereClause, orderByClause, updateLock, coll);
        }

        /// <summary>
        /// Gets the BO by database.
        /// </summary>
        /// <param name="searchBo">The search bo.</param>
        /// <param name="updateLock">indication if we need to lock the BO in the database</param>
        protected override T GetBOHeaderFromDatabase(T searchBo, bool updateLock)
        {
            // Only the header is read here; searchBo carries the key values used for the lookup.
            return TordeniaInternalBusinessObjectHelper.GetBOByKey<T>(s_log, this.Connection, searchBo, updateLock);
        }

        protected override TordeniaCommandProviderBase GetViewProvider()
        {
            return new TordeniaCommandProviderInternal(Connection);
        }

        /// <summary>
        /// These business objects live in the database only and are never read from an SBO object.
        /// </summary>
        protected override T ConvertSboObjectToBO(object obj)
        {
            throw new NotSupportedException("Business objects of the internal database can not be converted from an SBO object");
        }

        /// <summary>
        /// Whether the connection is a direct database connection is passed on, so the stored
        /// procedure call can differ between direct and other connections.
        /// </summary>
        protected override DataSet RunTransactionNotification(string objectType, string transactionType, int numberOfPrimaryKeyColumns, string primaryKeyColumnNames, string primaryKeyColumnValues)
        {
            // The returned DataSet is the procedure's result and is handed back to the caller
            // unchanged.
            return Connection.DbTool.ExecuteTordeniaSP(Connection is TordeniaDbConnectionDirect, objectType, transactionType, numberOfPrimaryKeyColumns, primaryKeyColumnNames, primaryKeyColumnValues);
        }

        /// <summary>
        /// Checks if bo with provided key exists in the database
        /// </summary>
        /// <args name="key">Probably the doc entry in string format</args>
        /// <returns>Retrun true if the bo with the provided key exists</returns>
        /// <exception cref="FensanixException">When no connection to SqlServer provided or when key cannot be converted to type string.</exception>
        public override bool DoesBOExists(string key)
        {
            // The lookup uses typeof(T), so the table checked follows the provider's business
            // object type, not the runtime type of any instance.
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(T), key);
        }
    }
}
