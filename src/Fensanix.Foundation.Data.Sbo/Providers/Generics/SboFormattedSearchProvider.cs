/*
 * Maps SAP Business One formatted search definitions to a typed wrapper T and carries out lookup,
 * insert, update and delete through the DI API. Records are keyed by an integer index: the
 * string-keyed GetBO parses and forwards to the integer overload, and GetFormattedSearchIndex
 * turns a form type, item and column into that index with a query before loading the record the
 * same way. Write methods act on the DI object held in InternalSboFormattedSearchesObject and
 * require an open transaction on Connection. Failures other than FensanixException are wrapped in
 * one, with the index written in invariant culture.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Collections.Generic;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics {
    public abstract class SboFormattedSearchProvider<T> : SboBOProviderBase<T> where T : SboFormattedSearch {
        #region Fields

        private static readonly ILog s_log =
            LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        #region Constructors

        protected SboFormattedSearchProvider() {}

        #endregion
        #region Methods

        /// <summary>
        /// Returns a wrapper over a formatted search DI object that has not been loaded by key,
        /// ready to be filled in and passed to AddBO.
        /// </summary>
        public override T GetNewBO()
        {
            try {
                s_log.Debug("Getting new FormattedSearch");

                IFormattedSearches formattedSearch =
                    SboHelper.GetSBOBusinessObject<IFormattedSearches>(SboConnection, BoObjectTypes.oFormattedSearches);

                return ConvertSboObjectToBO(formattedSearch);
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof (T).ToString(), e), e);
            }
        }

        /// <summary>
        /// Loads by integer key and returns null on a miss; the key is formatted with invariant
        /// culture for error messages, so 1234 always reads "1234" whatever the thread culture.
        /// </summary>
        public T GetBO(int key) {
            s_log.DebugFormat("Getting formattedSearch with integer key '{0}'", key);
            IFormattedSearches formattedSearch = null;
            // The COM object is released in finally unless it has been passed to
            // ConvertSboObjectToBO for the returned wrapper, in which case doClear is false.
            bool doClear = true;
            try {
                formattedSearch =
                    SboHelper.GetSBOBusinessObject<IFormattedSearches>(SboConnection, BoObjectTypes.oFormattedSearches);
                if (formattedSearch.GetByKey(key)) {
                    s_log.DebugFormat("FormattedSearch found with key '{0}'", key);
                    doClear = false;
                    return ConvertSboObjectToBO(formattedSearch);
                } else {
                    s_log.InfoFormat("No formattedSearch found with key '{0}'", key);
                    doClear = true;
                    return null;
                }
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorGettingBO(s_log, typeof (T).ToString(), key.ToString(CultureInfo.InvariantCulture), e), e);
            } finally {
                if (doClear && formattedSearch != null) {
                    Marshal.ReleaseComObject(formattedSearch);
                    formattedSearch = null;
                }
            }
        }

        /// <summary>
        /// Validates the string, parses it as an invariant-culture integer and delegates to
        /// GetBO(int); " 42 " parses to 42, since the default integer style accepts surrounding
        /// spaces.
        /// </summary>
        public override T GetBO(string key) {
            s_log.DebugFormat("Getting formattedSearch with string key '{0}'", key);
            Validate.IsNotNullOrEmpty(key, "FormattedSearchKey");
            int intKey;
            try {
                intKey = int.Parse(key, CultureInfo.InvariantCulture);
            } catch (FormatException) {
                throw new FensanixException(FensanixErrors.KeyMustBeTypeInteger(s_log, typeof(T).ToString(), key));
            }
            return GetBO(intKey);
        }

        /// <summary>
        /// Saves the changes in InternalSboFormattedSearchesObject; a non-zero Update result
        /// becomes a FensanixException with the DI error code and description, identified by
        /// bo.Index.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.Debug("Updating formattedSearch");
            Validate.IsNotNull(bo, "SboFormattedSearch");
            if (!Connection.InTransaction) {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            try {
                if (s_log.IsDebugEnabled) {
                    s_log.DebugFormat("Updating formattedSearch with index '{0}'", bo.Index);
                }
                if (bo.InternalSboFormattedSearchesObject.Update() != 0) {
                    throw new FensanixException(
                        FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(),
                            bo.Index.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof (T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), e), e);
            }
        }

        /// <summary>
        /// Inserts the record and returns GetNewObjectKey read straight after Add; unlike the
        /// business partner provider, no child-line count checks come before the call.
        /// </summary>
        public override string AddBO(T bo)
        {
            s_log.Debug("Adding formattedSearch");
            Validate.IsNotNull(bo, "SboFormattedSearch");
            if (!Connection.InTransaction) {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            try {
                if (s_log.IsDebugEnabled) {
                    s_log.DebugFormat("Adding formattedSearch with index '{0}'", bo.Index);
                }
                if (bo.InternalSboFormattedSearchesObject.Add() != 0) {
                    throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(),
                            bo.Index.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));

                }
                return SboConnection.Company.GetNewObjectKey();
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorAddingBO(s_log, typeof (T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), e), e);
            }
        }

        /// <summary>
        /// Removes the record; the debug message is written before the try block, while the Remove
        /// call and its error handling sit inside it.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting formattedSearch");
            Validate.IsNotNull(bo, "SboFormattedSearch");
            if (!Connection.InTransaction) {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
            if (s_log.IsDebugEnabled) {
                s_log.DebugFormat("Deleting formattedSearch with index '{0}'", bo.Index);
            }
            try
            {
                if (bo.InternalSboFormattedSearchesObject.Remove() != 0)
                {
                    throw new FensanixException(
                        FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(),
                            bo.Index.ToString(CultureInfo.InvariantCulture), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            } catch (FensanixException) {
                throw;
            } catch (Exception e) {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorDeletingBO(s_log, typeof (T).ToString(), bo.Index.ToString(CultureInfo.InvariantCulture), e), e);
            }
        }

        /// <summary>
        /// Finds the index for a form type, item and column with a recordset query, then loads the
        /// full record for it.
        /// </summary>
        public T GetFormattedSearchIndex(string formType, string itemUID, string columnUID) {
            s_log.DebugFormat(
                    "Getting formattedSearch with form type '{0}' and item ID '{1}'.", formType, itemUID);
            var query = SboCommands.GetQueryGetFormattedSearchIndex(formType, itemUID, columnUID);
            // The using block disposes the recordset only after the switch returns or throws, so
            // it stays open while GetBO loads the matched record.
            using (ISboRecordset rec = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                int queryResultCount = rec.RecordCount;
                // Row count picks the outcome: 0 rows gives null, 1 row loads the record whose
                // IndexID the row holds, and 3 rows, for example, throws
                // MoreThanOneBusinessObjectFound carrying 3.
                switch (queryResultCount)
                {
                    case 0:
                        s_log.DebugFormat(
                            "No formattedSearch found with form type '{0}' and item ID '{1}'.", formType, itemUID);
                        return null;
                    case 1:
                        s_log.DebugFormat(
                            "FormattedSearch found with with form type '{0}' and item ID '{1}'.", formType, itemUID);
                        // IndexID is unboxed straight to int, so the column value must be a boxed
                        // int; the load then opens a second DI object through GetBO(int), which
                        // returns null if no record has that index.
                        return GetBO((int)rec["IndexID"]);
                    default:
                        s_log.DebugFormat(
                            "'{0}' formattedSearchs found with form type '{1}' and item ID '{2}'.",
                            queryResultCount, formType, itemUID);
                        throw new FensanixException(
                            FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof (T).ToString(), queryResultCount));
                }
            }
        }

        #endregion
    }
}
