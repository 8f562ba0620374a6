using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for item batch attributes; mirrors the allergen provider with item existence checks
    /// and single-match lookups.
    /// </summary>
    public class TordeniaItemBatchAttributeProvider : TordeniaDataInternalKeyProvider<TordeniaItemBatchAttribute>
	{
        #region Public r-tors

        /// <summary>
        ///     Initializes a new instance of the TordeniaItemBatchAttributeProvider class.
        /// </summary>
        public TordeniaItemBatchAttributeProvider()
        {
        }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaItemBatchAttributeProvider(TordeniaDbConnection conn)
        {
            // Connection must be set through this overload or afterwards before the queries are
            // used.
            Connection = conn;
        }

        #endregion

        /// <summary>
        /// Gets list of batch attribute business objects, using item code
        /// </summary>
        /// <param name="itemCode"></param>
        /// <returns></returns>
        public Collection<TordeniaItemBatchAttribute> GetBatchAttributesOfItem(string itemCode)
        {
            s_log.DebugFormat("Getting batch attributes for item with code '{0}'",
                itemCode);

            // Always returns a collection, empty when the item has no batch attributes.
            Collection<TordeniaItemBatchAttribute> lst = new Collection<TordeniaItemBatchAttribute>();
            string whereClause = SboCommands.GetWhereClauseGetBatchAttributesOfItem(itemCode, Connection.DbCultureInfo);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaItemBatchAttribute),
                whereClause, null, false, lst);

            return lst;
        }

        #region Override methods

        /// <summary>
        /// Only the item is checked for existence here; the batch attribute code is not looked up.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemBatchAttribute bo,
            bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(TordeniaItem),
                bo.ItemCode))
            {
                errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
            }
        }

        /// <summary>
        /// Check the specified business object, with "usual" checks and checks for exiting data. Throws FensanixException if there are identified validation errors
        /// </summary>
        /// <param name="bo">Business object</param>
        public void CheckItemBatchAttribute(TordeniaItemBatchAttribute bo)
        {
            Collection<FensanixError> errors = new Collection<FensanixError>();

            // baseDocumentIsClosing is passed as false, so the record is always checked as outside
            // a closing document.
            CheckBO(errors, bo, false);

            if (errors.HasErrors())
                throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ErrorUpdatingBO(s_log, typeof(TordeniaItemBatchAttribute).ToString(), Convert.ToString(bo.InternalKey), errors));
        }

        /// <summary>
        /// Add potentially key or default data wise dependent business object to the storage
        /// </summary>
        /// <param name="bo">Business object</param>
        /// <returns>system key of the added BO</returns>
        public override string AddBO(TordeniaItemBatchAttribute bo)
        {
            // The insert and the in-transaction notification share one scope, so a failing
            // notification also undoes the insert.
            using (TransactionScope transactionClosingFormData = TordeniaDbConnection.GetNewTransactionScope())
            {
                string result = base.AddBO(bo);

                RunTransactionNotification(bo, SboTransactionType.Add);

                transactionClosingFormData.Complete();

                return result;
            }
        }
        #endregion

        /// <summary>
        /// Gets the batch attributess' info while performing the select query
        /// </summary>
        /// <param name="itemCode"></param>
        /// <returns>The information of the batch attributes as a SboRecordset</returns>
        public ISboRecordset GetBatchAttributesInfoOfItem(string itemCode)
        {
            s_log.DebugFormat("Getting packaging types for item with code '{0}'", itemCode);

            string query = SboCommands.GetQueryGetItemBatchAttributes(itemCode, Connection.DbCultureInfo);

            // The open recordset is handed to the caller, who must dispose it.
            return SboRecordsetHelper.RunQuery(s_log, query, Connection);
        }

        /// <summary>
        /// Gets batch attribute info with specific item code and batch attribute code
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="batchAttributeCode"></param>
        /// <returns>Info of Item batch attribute BO</returns>
        public TordeniaItemBatchAttribute GetBatchAttributeInfoForItemCode(string itemCode, string batchAttributeCode)
        {
            s_log.DebugFormat("Getting all batch attribute info of item with code '{0}'& batch attribute code {1}", itemCode, batchAttributeCode);

            string query = SboCommands.GetAllBatchAttributeInfoForItemCodeAndBatchAttribute(itemCode, batchAttributeCode, Connection.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                int recordsCount = rs.RecordCount;

                // At most one row is expected per item and batch attribute pair; none gives null
                // and several throw.
                switch (recordsCount)
                {
                    case 0:
                        s_log.DebugFormat("No batch attribute found for item with code '{0}' and batch attribute code '{1}'", itemCode, batchAttributeCode);

                        return null;
                    case 1:
                        s_log.DebugFormat("Batch attribute found for item with code '{0}' and batch attribute code '{1}'", itemCode, batchAttributeCode);

                        // Only the key is read from the row; the object is reloaded through GetBO.
                        return GetBO((int)rs["InternalKey"]);
                    default:
                        s_log.DebugFormat("'{0}' batch attributes found for item with code '{1}' and batch attribute code '{2}'", recordsCount, itemCode, batchAttributeCode);

                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log,
                            typeof(TordeniaItemBatchAttribute).ToString(), recordsCount));
                }
            }
        }

        #region Local logger

        /// <summary>
        /// Local trace object.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
	 }
}
