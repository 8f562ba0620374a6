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
using Fensanix.Sbo.Logex.Data.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// TordeniaItemAllergenProvider.
    /// </summary>
    public class TordeniaItemAllergenProvider : TordeniaDataInternalKeyProvider<TordeniaItemAllergen>
    {
        #region Public r-tors

        /// <summary>
        ///     Initializes a new instance of the TordeniaItemAllergenProvider class.
        /// </summary>
        public TordeniaItemAllergenProvider()
        {
        }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaItemAllergenProvider(TordeniaDbConnection conn)
        {
            // The parameterless constructor leaves Connection unset, so every query method below
            // needs this overload or a Connection assigned afterwards.
            Connection = conn;
        }

        #endregion

        /// <summary>
        /// Gets list of allergen business objects, using item code
        /// </summary>
        /// <param name="itemCode"></param>
        /// <returns></returns>
        public Collection<TordeniaItemAllergen> GetAllergensOfItem(string itemCode)
        {
            s_log.DebugFormat("Getting allergens for item with code '{0}'",
                itemCode);

            // The caller always gets a collection back; when the item has no allergens it stays
            // empty rather than null.
            var lst = new Collection<TordeniaItemAllergen>();
            var whereClause = SboCommands.GetWhereClauseGetAllergensOfItem(itemCode, Connection.DbCultureInfo);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaItemAllergen),
                whereClause, null, false, lst);

            return lst;
        }

        #region Override methods

        /// <summary>
        /// Adds existence checks on top of the base checks; both lookups run, so a record with an
        /// unknown item and an unknown allergen reports two errors in one pass.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemAllergen bo,
            bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(TordeniaItem),
                bo.ItemCode))
            {
                errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
            }

            if (!TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(TordeniaAllergenType),
                bo.AllergenCode))
            {
                errors.Add(FensanixErrors.AllergenNotFoundWithCode(s_log, bo.AllergenCode));
            }
        }

        /// <summary>
        /// Check the specified business object, with "usual" checks and checks for exiting data. Throws FensanixException if there are identified validation errors
        /// </summary>
        /// <param name="bo">Business object</param>
        public void CheckItemAllergen(TordeniaItemAllergen bo)
        {
            Collection<FensanixError> errors = new Collection<FensanixError>();

            // baseDocumentIsClosing is passed as false, so this check always treats the record as
            // outside a closing document.
            CheckBO(errors, bo, false);

            // Errors are only collected by CheckBO; this is the single place that turns them into
            // an exception, with the internal key in the message.
            if (errors.HasErrors())
                throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ErrorUpdatingBO(s_log,
                    typeof(TordeniaItemAllergen).ToString(), Convert.ToString(bo.InternalKey), errors));
        }

        /// <summary>
        /// Add potentially key or default data wise dependent business object to the storage
        /// </summary>
        /// <param name="bo">Business object</param>
        /// <returns>system key of the added BO</returns>
        public override string AddBO(TordeniaItemAllergen bo)
        {
            // The insert and the in-transaction notification share one scope, so a failure in the
            // notification rolls back the insert too.
            using (TransactionScope transactionClosingFormData = TordeniaDbConnection.GetNewTransactionScope())
            {
                string result = base.AddBO(bo);
                                    
                RunTransactionNotification(bo, SboTransactionType.Add);

                // Complete is only reached when both steps succeeded; leaving the scope without it
                // discards the insert.
                transactionClosingFormData.Complete();

                return result;
            }
        }
        #endregion

        /// <summary>
        /// Gets the allergens' info while performing the select query
        /// </summary>
        /// <param name="itemCode"></param>
        /// <returns>The information of the allergens as a SboRecordset</returns>
        public ISboRecordset GetAllergensInfoOfItem(string itemCode)
        {
            s_log.DebugFormat("Getting allergens for item with code '{0}'", itemCode);

            string query = SboCommands.GetQueryGetItemAllergens(itemCode, Connection.DbCultureInfo);

            // The recordset is returned open and undisposed; the caller owns it and must dispose
            // it.
            return SboRecordsetHelper.RunQuery(s_log, query, Connection);
        }

        /// <summary>
        /// Gets allergen info with specific item code and allergen code
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="allergenCode"></param>
        /// <returns>Info of Item allergen BO</returns>
        public TordeniaItemAllergen GetAllergenInfoForItemCode(string itemCode, string allergenCode)
        {
            s_log.DebugFormat("Getting all allergen info of item with code '{0}'& allergen code {1}", itemCode, allergenCode);

            string query = SboCommands.GetAllAllergenInfoForItemCodeAndAllergen(itemCode, allergenCode, Connection.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                int recordsCount = rs.RecordCount;

                // The query is expected to match at most one row per item and allergen pair; zero
                // gives null, and duplicates throw instead of picking one.
                switch (recordsCount)
                {
                    case 0:
                        s_log.DebugFormat("No allergen found for item with code '{0}' and allergen code '{1}'", itemCode, allergenCode);

                        return null;
                    case 1:
                        s_log.DebugFormat("Allergen found for item with code '{0}' and allergen code '{1}'", itemCode, allergenCode);

                        // The row is only used for its key; the full object is reloaded through
                        // GetBO.
                        return GetBO((int)rs["InternalKey"]);
                    default:
                        s_log.DebugFormat("'{0}' allergens found for item with code '{1}' and allergen code '{2}'", recordsCount, itemCode, allergenCode);

                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log,
                            typeof(TordeniaItemAllergen).ToString(), recordsCount));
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
