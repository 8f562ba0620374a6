/*
 * Loads, creates and validates user-table master data records in the internal database, where Code
 * is the record key. Whenever a record is read through GetBO or GetBOsByWhereClause, or added
 * through AddBO, its Code is copied into OldCode. IsBOValid later compares the two to reject a
 * changed Code. IsNewBOValid requires a non-empty Code that no stored record already uses, and
 * CheckBO requires a non-empty Name for both new and existing records.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Extensions.Interfaces.Db;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Collections.ObjectModel;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Validations;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Provider for TordeniaUserTableMasterData.
    /// </summary>
    public abstract class TordeniaUserTableMasterDataProvider<T> : TordeniaBOProviderInternalDb<T> where T : TordeniaUserTableMasterData, new()
    {
        #region Protected Methods

        protected TordeniaUserTableMasterDataProvider()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a master data <see cref="SboBusinessObject"/> object that is populated with the available values.
        /// </summary>
        /// <param name="key">Key of the master data</param>
        /// <param name="updateLock">is update lock</param>
        public override T GetBO(string key, bool updateLock)
        {
            s_log.DebugFormat("Getting BO of a user table master data with key '{0}'", key);
            // A null result means no record matched the key and is passed back unchanged.
            var result = base.GetBO(key, updateLock);
            if (result != null)
            {
                // Stamping OldCode here gives IsBOValid a baseline, so an edited Code can be
                // detected before saving.
                result.OldCode = result.Code;
            }
            return result;
        }

        /// <summary>
        /// Returns a new <see cref="SboBusinessObject"/> object
        /// that is populated with the available default values.
        /// </summary>
        public override T GetNewBO()
        {
            var bo = base.GetNewBO();
            bo.Canceled = false;
            return bo;
        }

        /// <summary>
        /// Adds the business object to SBO database
        /// </summary>
        /// <param name="bo">business object</param>
        public override string AddBO(T bo)
        {
            // OldCode is set only after the base add returns, so if the add throws, OldCode keeps
            // its previous value.
            var result = base.AddBO(bo);
            bo.OldCode = bo.Code;
            return result;
        }

        protected L GetNewMasterDataLine<L>(T bo) where L : TordeniaUserTableMasterDataLine, new()
        {
            // New lines start with Canceled set to false, matching the default GetNewBO gives the
            // header.
            var line = GetNewLineOfBO<L>(bo);
            line.Canceled = false;
            return line;
        }

        public override Collection<FensanixError> IsBOValid(T bo)
        {
            Validate.IsNotNull(bo, "UserTableMasterData");
            var errors = base.IsBOValid(bo);
            // A changed Code is reported as a validation error added to the list, not thrown.
            if (bo.Code != bo.OldCode)
            {
                errors.Add(FensanixErrors.CodeValueUserTableMasterDataChanged(s_log, typeof(T).ToString(), bo.OldCode, bo.Code));
            }
            return errors;
        }

        public override Collection<FensanixError> IsNewBOValid(T bo)
        {
            Validate.IsNotNull(bo, "UserTableMasterData");
            var errors = base.IsNewBOValid(bo);

            // A null or empty Code is reported, and the duplicate lookup is skipped because there
            // is no key to search for.
            if (string.IsNullOrEmpty(bo.Code))
            {
                errors.Add(FensanixErrors.CodeValueUserTableMasterDataIsEmpty(s_log, typeof(T).ToString()));
            }
            else
            {
                // Fetches any stored record with the same Code; the using block disposes it, and
                // only its presence matters.
                using (var alreadyExistsBo = GetBO(bo.Code))
                {
                    if (alreadyExistsBo != null)
                    {
                        errors.Add(FensanixErrors.CodeValueUserTableMasterDataAlreadyUsed(s_log, typeof(T).ToString(), bo.Code));
                    }
                }
            }
            return errors;
        }

        protected override void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            // Runs in the shared check path, so a missing Name is reported for both new and
            // existing records.
            if (string.IsNullOrEmpty(bo.Name))
            {
                errors.Add(FensanixErrors.NameValueUserTableNoObjectIsEmpty(s_log, bo.GetType().ToString()));
            }
        }

        /// <summary>
        /// Returns a list of documents
        /// </summary>
        /// <param name="whereClause">where clause for the query</param>
        /// <param name="updateLock">if true updates accesstime</param>
        /// <param name="orderByClause">order by clause</param>
        /// <returns>List of doclines</returns>
        public List<T> GetBOsByWhereClause(ILog log, string whereClause, string orderByClause, bool updateLock)
        {
            var linesList = new List<T>();
            // Fills a fresh list through the overload below, so every returned record already has
            // OldCode set.
            GetBOsByWhereClause(log, whereClause, orderByClause, updateLock, linesList);
            return linesList;
        }
        
        public void GetBOsByWhereClause(ILog log, string whereClause, string orderByClause, bool updateLock, IList coll)
        {
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(T), whereClause, orderByClause, updateLock, coll);
            // Stamps OldCode on every item in coll after the load, including any items the caller
            // put there beforehand.
            foreach (T bo in coll)
            {
                bo.OldCode = bo.Code;
            }
        }
        #endregion

        #region Protected values
        protected delegate void TordeniaUserTableMasterDataLinesHandler(T bo, IList masterDataLines);
        #endregion

        #region Private Data
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
