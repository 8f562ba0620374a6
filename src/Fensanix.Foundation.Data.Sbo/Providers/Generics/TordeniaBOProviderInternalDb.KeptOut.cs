using System.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Extensions.Interfaces.Db;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Collections;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Provider for TordeniaBusinessObject. (works in internal db)
    ///
    /// Usage of method <see cref="BOProviderBase{T}.GetBOByKey(string,bool)"/> is not recommended - usa <see cref="BOProviderBase{T}.GetBOByKey(string)"/> instead.
    /// </summary>
    public abstract class TordeniaBOProviderInternalDb<T> : TordeniaBOProviderBase<T> where T : TordeniaBusinessObject, new()
    {
        #region Protected Methods

        protected TordeniaBOProviderInternalDb()
        {
        }
        #endregion

        #region Abstract Members

        protected override void DeleteRecordInDatabase(SboBusinessObject bo)
        {
            // Every persistence override here routes through TordeniaInternalBusinessObjectHelper
            // on the provider's own Connection, so records stay in the internal database.
            TordeniaInternalBusinessObjectHelper.DeleteBOUsingRecordset(s_log, bo, Connection);
        }

        protected override void UpdateRecordInDatabase(SboBusinessObject bo)
        {
            TordeniaInternalBusinessObjectHelper.UpdateBOUsingRecordset(s_log, bo, Connection);
        }

        protected override int? InsertRecordInDatabase(SboBusinessObject bo)
        {
            // The false flag is passed through unchanged; the helper decides its meaning and the
            // nullable key it returns.
            return TordeniaInternalBusinessObjectHelper.InsertBOUsingRecordset(s_log, bo, Connection, false);
        }

        protected override void GetBOsByWhereClause(System.Type boType, string whereClause, string orderByClause, bool updateLock, IList coll)
        {
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, boType, whereClause, orderByClause, updateLock, coll);
        }

        protected override T GetBOHeaderFromDatabase(T searchBo, bool updateLock)
        {
            // searchBo carries only the key values used to locate the header; the returned object
            // is a separate instance or null.
            return TordeniaInternalBusinessObjectHelper.GetBOByKey(s_log, Connection, searchBo, updateLock);
        }

        protected override TordeniaCommandProviderBase GetViewProvider()
        {
            // View queries are built over the same Connection so they see rows written in the
            // current transaction.
            return new TordeniaCommandProviderInternal(Connection);
        }
        protected override DataSet RunTransactionNotification(string objectType, string transactionType, int numberOfPrimaryKeyColumns, string primaryKeyColumnNames, string primaryKeyColumnValues)
        {
            // The first argument tells the stored-procedure call whether the connection is a
            // TordeniaDbConnectionDirect.
            return Connection.DbTool.ExecuteTordeniaSP(Connection is TordeniaDbConnectionDirect, objectType, transactionType, numberOfPrimaryKeyColumns, primaryKeyColumnNames, primaryKeyColumnValues);
        }
        #endregion

        /// <summary>
        /// Checks does record exists or not
        /// </summary>
        /// <param name="key">Key of the record</param>
        /// <returns>True if exists, otherwise false</returns>
        public override bool DoesBOExists(string key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }

        #region Private Data
        /// <summary>
        /// The logger is per declaring type, so each provider class in this hierarchy logs under
        /// its own name.
        /// </summary>
        private static ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
